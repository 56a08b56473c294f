/*
 * Represents a fence-type network pool as an editable view over the schema FencePoolType. It adds
 * a fence count, a VLAN id, a switch reference and three optional settings to the inherited pool
 * fields. Data from the server enters through PopulateFromSchemaObject, which lets the base class
 * fill the shared fields before copying the fence fields. Data goes back out through
 * GetSchemaObject, which rebuilds a complete schema object for writing. The explicit GetVIView
 * implementation uses the stored switch reference to fetch a related view through InteropUtil.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.Cloud.Types.V1;
using Originals = EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class FencePool : VELLATRONetworkPool, EvteTo.VimAutomation.ViCore.Types.V1.ViewBaseMirroredObject
    {
        /// <summary>
        /// Fence count and VLAN id are plain ints, so unlike the Nullable fields below they cannot
        /// record absence, and a pool built with the parameterless constructor holds 0 for both.
        /// </summary>
        private int _fenceIdCount;
        private int _vlanId;
        private VimObjectRef _vimSwitchRef;
        /// <summary>
        /// Null means the server never reported the value; PopulateFromSchemaObject sets these only
        /// when the matching Specified flag is true, and GetSchemaObject turns null back into a
        /// false flag.
        /// </summary>
        private Nullable<int> _usedNetworksCount;
        private Nullable<bool> _promiscuousMode;
        private Nullable<int> _mtu;

        /// <summary>
        /// Returns null without any remote call when no switch reference is held; otherwise the
        /// reference, the client and the caller's property list go to InteropUtil.GetViewByType,
        /// and its result is returned as is.
        /// </summary>
        Object EvteTo.VimAutomation.ViCore.Types.V1.ViewBaseMirroredObject.GetVIView(string[] properties)
        {
            Object result = null;
            if (this.VimSwitchRef != null)
            {
                result = EvteTo.VimAutomation.Cloud.Views.Util.InteropUtil.GetViewByType(this.VimSwitchRef, this.Client, properties);
            }
            return result;
        }

        /// <summary>
        /// The base constructor already calls PopulateFromSchemaObject, and because that method is
        /// virtual the call reaches this override, so this line fills the same fields a second time
        /// with the same values.
        /// </summary>
        internal FencePool(Originals.FencePoolType schemaObject, CloudClient client)
            : base((Originals.VELLATRONetworkPoolType)schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // The base fills the shared fields first, so they are in place before the fence
            // fields; the cast below throws InvalidCastException for any argument that is not a
            // FencePoolType.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            Originals.FencePoolType schemaObject = (Originals.FencePoolType)schemaObjectData;
            this._fenceIdCount = schemaObject.FenceIdCount;
            this._vlanId = schemaObject.VlanId;
            this._vimSwitchRef = SchemaConvertable.ConvertFromSchemaObject<VimObjectRef>(schemaObject.VimSwitchRef, client);
            // When a Specified flag is false the field is left untouched rather than cleared, so a
            // value from an earlier population survives a payload that omits it.
            if (schemaObject.UsedNetworksCountSpecified)
            {
                this._usedNetworksCount = schemaObject.UsedNetworksCount;
            }
            if (schemaObject.PromiscuousModeSpecified)
            {
                this._promiscuousMode = schemaObject.PromiscuousMode;
            }
            if (schemaObject.MtuSpecified)
            {
                this._mtu = schemaObject.Mtu;
            }
            // AfterUpdateFromServer already ran inside the base class's populate before any fence
            // field was set; calling it again here lets the hook run with the fence fields in
            // place.
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Builds a view that knows only its href; every other field stays at its default until the
        /// view is populated.
        /// </summary>
        public FencePool(string href, CloudClient client)
            : base(href, client)
        { }

        public FencePool()
        { }

        public int FenceIdCount
        {
            get
            {
                return this._fenceIdCount;
            }
            set
            {
                this._fenceIdCount = value;
            }
        }

        public int VlanId
        {
            get
            {
                return this._vlanId;
            }
            set
            {
                this._vlanId = value;
            }
        }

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

        public Nullable<int> UsedNetworksCount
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

        public Nullable<bool> PromiscuousMode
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

        public Nullable<int> Mtu
        {
            get
            {
                return this._mtu;
            }
            set
            {
                this._mtu = value;
            }
        }

        /// <summary>
        /// Mirrors VELLATRONetworkPool.GetSchemaObject and adds the fence fields. FenceIdCount and
        /// VlanId are always sent, and 0 is sent when they were never set. The nullable fields are
        /// flagged unspecified when null so they are omitted.
        /// </summary>
        internal override object GetSchemaObject()
        {
            // A new schema object is built field by field instead of calling base.GetSchemaObject,
            // which would produce the base schema type; any field added to the base copy must also
            // be added here.
            Originals.FencePoolType schemaObject = new Originals.FencePoolType();
            schemaObject.id = this.Id;
            if (this.Status != null)
            {
                schemaObject.status = this.Status.Value;
                schemaObject.statusSpecified = true;
            }
            else
            {
                schemaObject.statusSpecified = false;
            }
            schemaObject.name = this.Name;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = this.AnyAttr;

            if (this.VCloudExtension != null)
            {
                // The copy keeps the source order and length, so an empty array becomes an empty
                // array, while a null array leaves the schema field unset.
                schemaObject.VCloudExtension = new Originals.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (Originals.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }

            if (this.Link != null)
            {
                schemaObject.Link = new Originals.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    schemaObject.Link[i] = (Originals.LinkType)this.Link[i].GetSchemaObject();
                }
            }
            schemaObject.Description = this.Description;
            if (this.Tasks != null)
            {
                schemaObject.Tasks = (Originals.TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            if (this.Files != null)
            {
                schemaObject.Files = (Originals.FilesListType)this.Files.GetSchemaObject();
            }
            schemaObject.FenceIdCount = this.FenceIdCount;
            schemaObject.VlanId = this.VlanId;
            // A null switch reference leaves the schema field at its default instead of sending an
            // empty reference.
            if (this.VimSwitchRef != null)
            {
                schemaObject.VimSwitchRef = (Originals.VimObjectRefType)this.VimSwitchRef.GetSchemaObject();
            }
            if (this.UsedNetworksCount != null)
            {
                schemaObject.UsedNetworksCount = this.UsedNetworksCount.Value;
                schemaObject.UsedNetworksCountSpecified = true;
            }
            else
            {
                schemaObject.UsedNetworksCountSpecified = false;
            }
            if (this.PromiscuousMode != null)
            {
                schemaObject.PromiscuousMode = this.PromiscuousMode.Value;
                schemaObject.PromiscuousModeSpecified = true;
            }
            else
            {
                schemaObject.PromiscuousModeSpecified = false;
            }
            if (this.Mtu != null)
            {
                schemaObject.Mtu = this.Mtu.Value;
                schemaObject.MtuSpecified = true;
            }
            else
            {
                schemaObject.MtuSpecified = false;
            }
            return schemaObject;
        }
    }
}
