/*
 * Mirrors a VlanPool record as a view object built on VELLATRONetworkPool.
 * PopulateFromSchemaObject copies the VLAN ranges, the switch reference, the used-network count
 * and the promiscuous-mode flag from a VlanPoolType. GetSchemaObject builds a new VlanPoolType
 * from the current properties. In both directions, optional values are nullable properties paired
 * with the schema's Specified flags. GetVIView uses the switch reference to reach the matching
 * ViCore view.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.Vim;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class VlanPool : VELLATRONetworkPool , ViewBaseMirroredObject
    {

        #region ViewBaseMirroredObject implementation

        /// <summary>
        /// Returns null when VimSwitchRef is not set. Otherwise InteropUtil.GetViewByType resolves
        /// the view from VimSwitchRef, this pool's client and the requested properties.
        /// </summary>
        object ViewBaseMirroredObject.GetVIView(string[] properties)
        {
			object viewBaseMirroredObjectInstance = null;
				if (this.VimSwitchRef != null)
				{
					viewBaseMirroredObjectInstance = InteropUtil.GetViewByType(this.VimSwitchRef, this.Client, properties);					
				}
				return viewBaseMirroredObjectInstance;
        }
        #endregion

        #region Constructors

        internal VlanPool(VlanPoolType schemaObject, CloudClient client)
           : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Base fields are applied first and the VlanPoolType cast comes after, so a schema object
        /// of the wrong type throws only once the base part has been copied.
        /// </summary>
        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            VlanPoolType schemaObject = (VlanPoolType)schemaObjectData;
            // A null VlanRange leaves the current array in place instead of clearing it. Otherwise
            // each element is converted into a new array of the same length; for example, three
            // ranges give a NumericRange[3].
            if (schemaObject.VlanRange != null)
            {
                this._vlanRange = new NumericRange[schemaObject.VlanRange.Length];
                for (int i = 0; i < schemaObject.VlanRange.Length; i++)
                    this._vlanRange[i] = SchemaConvertable.ConvertFromSchemaObject<NumericRange>(schemaObject.VlanRange[i], client);
            }
            // Converted whether or not the schema value is null; the result for a null input comes
            // from SchemaConvertable.
            this._vimSwitchRef = SchemaConvertable.ConvertFromSchemaObject<VimObjectRef>(schemaObject.VimSwitchRef, client);
            // The count and the promiscuous-mode flag are copied only when their Specified flags
            // are set, so absent values leave the fields as they were.
            if (schemaObject.UsedNetworksCountSpecified)
            {
                this._usedNetworksCount = schemaObject.UsedNetworksCount;
            }
            if (schemaObject.PromiscuousModeSpecified)
            {
                this._promiscuousMode = schemaObject.PromiscuousMode;
            }
            // Runs last so the hook sees every field of this type already updated.
            AfterUpdateFromServer();
        }
		
		 
		public VlanPool (String href, CloudClient client) : base( href,client )
        {
        }		

         public VlanPool () : base( )
        {
        }		

		#endregion

        #region Properties

        private NumericRange[] _vlanRange;
        
        public NumericRange[] VlanRange
        {
            get
            {
				return this._vlanRange;
            }
            set
            {
                this._vlanRange = value;
            }
        }

        private VimObjectRef _vimSwitchRef;
        
        public VimObjectRef VimSwitchRef
        {
            get
            {
				return this._vimSwitchRef;
            }
            set
            {
                this._vimSwitchRef = value;
            }
        }

        /// <summary>
        /// Nullable so that an absent count stays distinct from zero; GetSchemaObject maps null to
        /// UsedNetworksCountSpecified false.
        /// </summary>
        private int? _usedNetworksCount;
        
        public int? UsedNetworksCount
        {
            get
            {
				return this._usedNetworksCount;
            }
            set
            {
                this._usedNetworksCount = value;
            }
        }

        private bool? _promiscuousMode;
        
        public bool? PromiscuousMode
        {
            get
            {
				return this._promiscuousMode;
            }
            set
            {
                this._promiscuousMode = value;
            }
        }
        #endregion

        /// <summary>
        /// Builds a new VlanPoolType from the current values. Nested files, tasks, extensions,
        /// links, ranges and the switch reference each convert themselves, and null ones are left
        /// unset.
        /// </summary>
        internal override Object GetSchemaObject()
        {
            VlanPoolType schemaObject = new VlanPoolType();
            schemaObject.id = this.Id;
            // Status is cast to int and marked specified; a null Status only marks it absent.
            if (this.Status != null)
            {
            schemaObject.status = (int)Status;
            schemaObject.statusSpecified = true;
            }
            else
            {
            schemaObject.statusSpecified = false;
            }
            schemaObject.name = this.Name;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
            if (this.Link != null)
            {
                schemaObject.Link = new LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                    schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
            schemaObject.Description = this.Description;
            if (this.Tasks != null)
            {
                schemaObject.Tasks = (TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            if (this.Files != null)
            {
                schemaObject.Files = (FilesListType)this.Files.GetSchemaObject();
            }
            if (this.VlanRange != null)
            {
                schemaObject.VlanRange = new NumericRangeType[this.VlanRange.Length];
                // Ranges keep their order; for example, two ranges give a NumericRangeType[2] with
                // each entry converted from the range at the same index.
                for (int i = 0; i < this.VlanRange.Length; i++)
                    schemaObject.VlanRange[i] = (NumericRangeType)this.VlanRange[i].GetSchemaObject();
            }
            if (this.VimSwitchRef != null)
            {
                schemaObject.VimSwitchRef = (VimObjectRefType)this.VimSwitchRef.GetSchemaObject();
            }
            // For example, a UsedNetworksCount of 5 sends 5 with UsedNetworksCountSpecified true.
            // A null count sends the flag as false and leaves the schema's count at its default.
            if (this.UsedNetworksCount != null)
            {
            schemaObject.UsedNetworksCount = (int)UsedNetworksCount;
            schemaObject.UsedNetworksCountSpecified = true;
            }
            else
            {
            schemaObject.UsedNetworksCountSpecified = false;
            }
            if (this.PromiscuousMode != null)
            {
            schemaObject.PromiscuousMode = (bool)PromiscuousMode;
            schemaObject.PromiscuousModeSpecified = true;
            }
            else
            {
            schemaObject.PromiscuousModeSpecified = false;
            }
            return schemaObject;
        }
    }
}
