using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Lets a parameter typed as an object interface take names: each string is wrapped in the
   /// wrapper class registered for the first of the types that has one, and the cmdlet resolves the
   /// wrappers to the objects of that name on its connections before it works. Critical: a name
   /// that finds nothing stops the cmdlet. ContextPrincipalName: the parameter whose objects the
   /// names are looked up in (e.g. the snapshots of "VM").
   /// </summary>
   [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
   public class ObnArgumentTransformationAttribute : ArgumentTransformationAttribute
   {
      private readonly Type[] _types;

      public ObnArgumentTransformationAttribute(params Type[] types)
      {
         _types = types;
      }

      public Type[] Types
      {
         get { return _types; }
      }

      public bool Critical { get; set; }

      public string ContextPrincipalName { get; set; }

      public string ContextRelationName { get; set; }

      /// <summary>
      /// Whether a name that matches nothing in the context objects may match objects outside them.
      /// </summary>
      public bool ContextOptional { get; set; }

      public override object Transform(EngineIntrinsics engineIntrinsics, object inputData)
      {
         object input = Unwrap(inputData);
         if (input is string)
         {
            return WrapName((string)input) ?? inputData;
         }
         if (input is IEnumerable && !(input is IDictionary))
         {
            List<object> result = new List<object>();
            bool wrapped = false;
            foreach (object item in (IEnumerable)input)
            {
               object element = Unwrap(item);
               object wrapper = element is string ? WrapName((string)element) : null;
               wrapped |= wrapper != null;
               result.Add(wrapper ?? element);
            }
            if (wrapped)
            {
               return result.ToArray();
            }
         }
         return inputData;
      }

      /// <summary>
      /// The wrapper for the name; null when none of the types has a wrapper class. A type without
      /// one of its own takes that of a type derived from it (VIConnection: a server's).
      /// </summary>
      public object WrapName(string name)
      {
         foreach (Type type in _types)
         {
            Type wrapperType = CoreServiceFactory.CoreService.GetWrapperType(type);
            if (wrapperType != null)
            {
               return Activator.CreateInstance(wrapperType, name);
            }
         }
         Type derivedWrapperType = _types.Select(type => CoreServiceFactory.CoreService.GetWrapperType(type, true)).FirstOrDefault(t => t != null);
         return derivedWrapperType != null ? Activator.CreateInstance(derivedWrapperType, name) : null;
      }

      private static object Unwrap(object value)
      {
         PSObject psObject = value as PSObject;
         return psObject != null ? psObject.BaseObject : value;
      }
   }

   /// <summary>
   /// How the cmdlet treats a parameter resolved by name: Mandatory (or Critical) parameters that
   /// were given but resolve to no object stop the cmdlet, and so do Mandatory ones left unset;
   /// ParameterSetName limits the rule to one parameter set.
   /// </summary>
   [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
   public class ViParameterAttribute : Attribute
   {
      public bool Mandatory { get; set; }

      public bool Critical { get; set; }

      public string ParameterSetName { get; set; }
   }

   /// <summary>
   /// A cmdlet that runs its work per connection through workers (CreateWorker) and writes what
   /// they output (WriteOutput).
   /// </summary>
   public interface ParallelConnectionExecutor
   {
      CmdletWorker CreateWorker(Util10.ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList);

      void WriteOutput(object obj);
   }
}
