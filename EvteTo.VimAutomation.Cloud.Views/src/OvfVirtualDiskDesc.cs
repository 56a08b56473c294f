/*
 * Carries a virtual disk description between the schema VirtualDiskDesc_Type and a view with plain
 * properties. PopulateFromSchemaObject copies each field across directly, and GetSchemaObject
 * writes them into a new schema object. Only the optional populated size needs extra handling: the
 * schema stores it as a value plus a populatedSizeSpecified flag, while the view stores it as a
 * nullable long. Capacity is kept as a string and passed through unchanged.
 */
using System;
using System.Xml;

using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class OvfVirtualDiskDesc : SchemaConvertable
    {

        internal OvfVirtualDiskDesc(EvteTo.VimAutomation.Cloud.Schema.VirtualDiskDesc_Type schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.VirtualDiskDesc_Type virtualDiskDescType = (EvteTo.VimAutomation.Cloud.Schema.VirtualDiskDesc_Type)schemaObjectData;
            this._diskId = virtualDiskDescType.diskId;
            this._fileRef = virtualDiskDescType.fileRef;
            this._capacity = virtualDiskDescType.capacity;
            this._capacityAllocationUnits = virtualDiskDescType.capacityAllocationUnits;
            this._format = virtualDiskDescType.format;
            // The value is read only when the flag says it is present; otherwise _populatedSize
            // keeps whatever it held before, which is null on a new object.
            if (virtualDiskDescType.populatedSizeSpecified)
            {
                this._populatedSize = virtualDiskDescType.populatedSize;
            }
            this._parentRef = virtualDiskDescType.parentRef;
            this._anyAttr = virtualDiskDescType.AnyAttr;
            this._any = virtualDiskDescType.Any;
            this.AfterUpdateFromServer();
        }

        public OvfVirtualDiskDesc()
        {
        }

        private string _diskId;
        private string _fileRef;
        private string _capacity;
        /// <summary>
        /// Starts as "byte", so a disk built with the parameterless constructor reports byte units
        /// unless the caller changes it; populating from a schema object replaces this with the
        /// schema's value, even if that value is null.
        /// </summary>
        private string _capacityAllocationUnits = "byte";
        private string _format;
        /// <summary>
        /// Null means no populated size was given.
        /// </summary>
        private System.Nullable<long> _populatedSize;
        private string _parentRef;
        private XmlAttributeCollection _anyAttr;
        private XmlElement[] _any;


        public string DiskId
        {
            get { return _diskId; }
            set { _diskId = value; }
        }

        public string FileRef
        {
            get { return _fileRef; }
            set { _fileRef = value; }
        }

        public string Capacity
        {
            get { return _capacity; }
            set { _capacity = value; }
        }

        public string CapacityAllocationUnits
        {
            get { return _capacityAllocationUnits; }
            set { _capacityAllocationUnits = value; }
        }

        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }

        public System.Nullable<long> PopulatedSize
        {
            get { return _populatedSize; }
            set { _populatedSize = value; }
        }

        public string ParentRef
        {
            get { return _parentRef; }
            set { _parentRef = value; }
        }

        public XmlAttributeCollection AnyAttr
        {
            get { return _anyAttr; }
            set { _anyAttr = value; }
        }

        public XmlElement[] Any
        {
            get { return _any; }
            set { _any = value; }
        }


        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.VirtualDiskDesc_Type virtualDiskDescType = new EvteTo.VimAutomation.Cloud.Schema.VirtualDiskDesc_Type();

            virtualDiskDescType.parentRef = this.ParentRef;

            virtualDiskDescType.capacityAllocationUnits = this.CapacityAllocationUnits;

            virtualDiskDescType.fileRef = this.FileRef;

            virtualDiskDescType.capacity = this.Capacity;
            // The nullable maps onto the value-and-flag pair. For example, PopulatedSize = 1024
            // gives populatedSize 1024 with populatedSizeSpecified true, while null sets the flag
            // to false and leaves populatedSize at its default.
            System.Nullable<long> populatedSize = this.PopulatedSize;
            if (populatedSize.HasValue)
            {
                virtualDiskDescType.populatedSize = this.PopulatedSize.Value;
                virtualDiskDescType.populatedSizeSpecified = true;
            }
            else
            {
                virtualDiskDescType.populatedSizeSpecified = false;
            }

            virtualDiskDescType.format = this.Format; ;

            virtualDiskDescType.AnyAttr = this.AnyAttr;

            virtualDiskDescType.diskId = this.DiskId;

            virtualDiskDescType.Any = this.Any;
            return virtualDiskDescType;
        }


    }
}
