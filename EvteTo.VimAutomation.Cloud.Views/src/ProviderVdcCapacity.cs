/*
 * Holds one capacity figure of a provider VDC as a view object and converts it to and from the
 * generated schema type. The internal constructor fills the fields from a schema object received
 * together with a client. GetSchemaObject builds a fresh schema object from the current property
 * values. Total is always carried. Allocation, Used and Overhead are nullable and map to the
 * schema's value-plus-Specified pairs in both directions.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using Schema=EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
    /// ProviderVdcCapacity class implementation
    /// </summary>
    public class ProviderVdcCapacity : VCloudExtensible
    {
        private string _units;
        /// <summary>
        /// Null means the schema object did not mark the allocation as specified; _used and
        /// _overhead follow the same convention.
        /// </summary>
        private long? _allocation;
        private long _total;
        private long? _used;
        private long? _overhead;
       
        internal ProviderVdcCapacity(Schema.ProviderVdcCapacityType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            // The schema object must be a ProviderVdcCapacityType, or the cast in
            // PopulateFromSchemaObject throws InvalidCastException.
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            // Lets the base class fill its own fields before the capacity fields are read.
            base.PopulateFromSchemaObject(schemaObjectData, client);
 
            Schema.ProviderVdcCapacityType schemaObject = ( Schema.ProviderVdcCapacityType)(schemaObjectData);

            this._units = schemaObject.Units;
            // The value is copied only when its Specified flag is set. Otherwise the field is left
            // untouched, so on a fresh object it stays null rather than taking the long default of
            // 0.
            if (schemaObject.AllocationSpecified) {
                this._allocation = schemaObject.Allocation;
            }
            this._total = schemaObject.Total;
            if (schemaObject.UsedSpecified) {
                this._used = schemaObject.Used;
            }
            if (schemaObject.OverheadSpecified) {
                this._overhead = schemaObject.Overhead;
            }
            this.AfterUpdateFromServer();
        }

        public ProviderVdcCapacity() : base()
        {
        }

        public string Units
        {
            get 
            { 
                return this._units;
            }
            set 
            { 
                this._units = value;
            }
        }
        
        public long? Allocation
        {
            get 
            { 
                return this._allocation;
            }
            set 
            { 
                this._allocation = value;
            }
        }
        
        public long Total
        {
            get 
            { 
                return this._total;
            }
            set 
            { 
                this._total = value;
            }
        }
        
        public long? Used
        {
            get 
            { 
                return this._used;
            }
            set 
            { 
                this._used = value;
            }
        }
        
        public long? Overhead
        {
            get 
            { 
                return this._overhead;
            }
            set 
            { 
                this._overhead = value;
            }
        }
        
		 
        /// <summary>
        /// Builds a new schema object on each call, so later changes to that object do not flow
        /// back into this view.
        /// </summary>
        internal override object GetSchemaObject()
        {
             
            Schema.ProviderVdcCapacityType schemaObject = new Schema.ProviderVdcCapacityType();

            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            // A null extension array leaves the schema field unset. Otherwise each element is
            // converted by its own GetSchemaObject into a new array of the same length.
            if (this.VCloudExtension!=null)
            {
                schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for(int i=0;i<schemaObject.VCloudExtension.Length;
                i++){
                    schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType) this.VCloudExtension[i].GetSchemaObject();
                }
            }
            schemaObject.Units = this.Units;
            // Example: Allocation = 2048 gives Allocation = 2048 with AllocationSpecified = true.
            // Allocation = null gives AllocationSpecified = false, so an XmlSerializer honouring
            // the Specified pattern omits the value.
            if(this.Allocation != null) {
                schemaObject.Allocation = this.Allocation.Value;
                schemaObject.AllocationSpecified = true;
            }
            else{
                schemaObject.AllocationSpecified = false;
            }
            // Total is not nullable, so it is always written, as 0 if never set.
            schemaObject.Total = this.Total;
            if(this.Used != null) {
                schemaObject.Used = this.Used.Value;
                schemaObject.UsedSpecified = true;
            }
            else{
                schemaObject.UsedSpecified = false;
            }
            if(this.Overhead != null) {
                schemaObject.Overhead = this.Overhead.Value;
                schemaObject.OverheadSpecified = true;
            }
            else{
                schemaObject.OverheadSpecified = false;
            }
            return schemaObject;
        }
    }
}
