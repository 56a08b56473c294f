/*
 * Wraps a compute capacity schema object as an editable view holding CPU and memory figures, each
 * a nested CapacityWithUsage view. The internal constructor fills the view from a schema object
 * through PopulateFromSchemaObject, while the public one makes an empty view to fill by hand.
 * GetSchemaObject turns the view back into a fresh schema object.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{

   public  class ComputeCapacity : VCloudExtensible { 
      private CapacityWithUsage _cpu;
      private CapacityWithUsage _memory;

      internal ComputeCapacity(EvteTo.VimAutomation.Cloud.Schema.ComputeCapacityType schemaObject, CloudClient client) : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }


      /// <summary>
      /// Base members are filled first and AfterUpdateFromServer runs last, once Cpu and Memory are
      /// both set. Each child goes through ConvertFromSchemaObject, so it becomes its own view
      /// bound to the same client.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.ComputeCapacityType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.ComputeCapacityType) schemaObjectData;

         _cpu = ConvertFromSchemaObject<CapacityWithUsage>(schemaObject.Cpu, client);
         _memory = ConvertFromSchemaObject<CapacityWithUsage>(schemaObject.Memory, client);
         AfterUpdateFromServer();
      }

      public ComputeCapacity() {
      }


      // cpu
      public CapacityWithUsage Cpu {
         get {
            return this._cpu;
         }
         set {
            this._cpu = value;
         }
      }


      // memory
      public CapacityWithUsage Memory {
         get {
            return this._memory;
         }
         set {
            this._memory = value;
         }
      }


      internal override System.Object GetSchemaObject() {

          var result = new EvteTo.VimAutomation.Cloud.Schema.ComputeCapacityType();
         result.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

         if (this.VCloudExtension != null) {
            result.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i=0; i < this.VCloudExtension.Length; i++) {
                result.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }

          // A null Cpu or Memory leaves the matching schema member unset instead of being
          // converted.
          if (this.Cpu != null) {
            result.Cpu = (EvteTo.VimAutomation.Cloud.Schema.CapacityWithUsageType) this.Cpu.GetSchemaObject();
         }

         if (this.Memory != null) {
            result.Memory = (EvteTo.VimAutomation.Cloud.Schema.CapacityWithUsageType) this.Memory.GetSchemaObject();
         }

         return result;
      }
    }
}
