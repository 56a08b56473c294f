/*
 * Carries the CPU and memory capacity of a root compute resource plus two optional flags, mapping
 * them to and from RootComputeCapacityType. The nested ProviderVdcCapacity views are converted
 * through ConvertFromSchemaObject on the way in and through their own GetSchemaObject on the way
 * out. The flags are nullable booleans, so a value the schema marks as unspecified through its
 * Specified companion field can be told apart from false.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
namespace EvteTo.VimAutomation.Cloud.Views {
   public class RootComputeCapacity : VCloudExtensible  {
      
      private ProviderVdcCapacity _cpu;
      private ProviderVdcCapacity _memory;
      private Nullable<bool> _isElastic;
      private Nullable<bool> _isHA;

      internal RootComputeCapacity(RootComputeCapacityType schemaObject, CloudClient client)
         :base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         var schemaObject = (RootComputeCapacityType)schemaObjectData;
         _cpu = ConvertFromSchemaObject<ProviderVdcCapacity>(schemaObject.Cpu, client);
         _memory = ConvertFromSchemaObject<ProviderVdcCapacity>(schemaObject.Memory, client);
         // A flag is copied only when it is specified. An unspecified flag leaves the field's
         // prior value in place.
         if (schemaObject.IsElasticSpecified) {
            _isElastic = schemaObject.IsElastic;
         }
         if (schemaObject.IsHASpecified) {
            _isHA = schemaObject.IsHA;
         }
         AfterUpdateFromServer();
      }


      public RootComputeCapacity(){}


      public ProviderVdcCapacity Cpu{
         get {
            return _cpu;
         }
         set {
            _cpu = value;
         }
      }


      public ProviderVdcCapacity Memory{
         get {
            return _memory;
         }
         set {
            _memory = value;
         }
      }


      public Nullable<bool> IsElastic{
         get {
            return _isElastic;
         }
         set {
            _isElastic = value;
         }
      }


      public Nullable<bool> IsHA{
         get {
            return _isHA;
         }
         set {
            _isHA = value;
         }
      }

      internal override Object GetSchemaObject() {
         var schemaObject = new RootComputeCapacityType();
         schemaObject.AnyAttr = AnyAttr;
         if (VCloudExtension != null) {
            schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
            for (int i = 0; i < VCloudExtension.Length; ++i) {
               schemaObject.VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
            }
         }
         // Null capacities leave the schema's Cpu and Memory unset rather than creating empty
         // capacity objects.
         if (Cpu != null) {
            schemaObject.Cpu = (ProviderVdcCapacityType)Cpu.GetSchemaObject();
         }
         if (Memory != null) {
            schemaObject.Memory = (ProviderVdcCapacityType)Memory.GetSchemaObject();
         }
         // A null flag maps to IsElasticSpecified = false, so the value is left out. A flag of
         // false is written with Specified set to true, which keeps false distinct from absent.
         if (IsElastic != null) {
            schemaObject.IsElastic = IsElastic.Value;
            schemaObject.IsElasticSpecified = true;
         } else {
            schemaObject.IsElasticSpecified = false;
         }
         if (IsHA != null) {
            schemaObject.IsHA = IsHA.Value;
            schemaObject.IsHASpecified = true;
         } else {
            schemaObject.IsHASpecified = false;
         }
         return schemaObject;
      }
   }
}
