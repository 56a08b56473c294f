/*
 * Holds the parameter attributes that PowerShell runs while it binds a cmdlet parameter. Two of
 * them transform input: one turns references into ManagedObjectReference values, and the other
 * turns a type name into a view Type. The third validates the bound Type. Each attribute unwraps
 * PSObject first, so it sees the underlying value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Turns "Type-Value" strings, views and objects with an Id into managed object references (each
   /// item of a list alike).
   /// </summary>
   [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
   public class MoRefTransformationAttribute : ArgumentTransformationAttribute
   {
      public override object Transform(EngineIntrinsics engineIntrinsics, object inputData)
      {
         object input = inputData is PSObject ? ((PSObject)inputData).BaseObject : inputData;
         // A string is IEnumerable of characters, so it is excluded here; otherwise one id would
         // split into per-character items.
         if (input is IEnumerable && !(input is string))
         {
            // Only one level is flattened: an item that is itself a list is passed through
            // unconverted.
            return ((IEnumerable)input).Cast<object>().Select(ToMoRef).ToArray();
         }
         return ToMoRef(input);
      }

      private static object ToMoRef(object item)
      {
         // Items inside a list may still be wrapped in PSObject, so each item is unwrapped again.
         item = item is PSObject ? ((PSObject)item).BaseObject : item;
         if (item is string)
         {
            // The whole string is handed to ManagedObjectReference, for example
            // "VirtualMachine-vm-12".
            return new ManagedObjectReference((string)item);
         }
         if (item is ViewBase)
         {
            return ((ViewBase)item).MoRef;
         }
         if (item is VIObject && ((VIObject)item).Id != null)
         {
            return new ManagedObjectReference(((VIObject)item).Id);
         }
         // Anything unrecognised, including a VIObject whose Id is null, is returned as it is.
         return item;
      }
   }

   /// <summary>
   /// Turns the name of a view type (e.g. "VirtualMachine", case ignored) into the type.
   /// </summary>
   [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
   public class ViewTypeTransformationAttribute : ArgumentTransformationAttribute
   {
      public override object Transform(EngineIntrinsics engineIntrinsics, object inputData)
      {
         object input = inputData is PSObject ? ((PSObject)inputData).BaseObject : inputData;
         string name = input as string;
         if (name == null)
         {
            // A value that is not a string, such as a Type that is already bound, is returned
            // still wrapped, so later binding sees it unchanged.
            return inputData;
         }
         // Surrounding spaces are trimmed and case is ignored. The first type found in the
         // assembly wins; any type derived from ViewBase qualifies, including abstract ones, and
         // ValidateViewTypeAttribute rejects those afterwards.
         Type type = typeof(ViewBase).Assembly.GetTypes().FirstOrDefault(t => typeof(ViewBase).IsAssignableFrom(t)
            && string.Equals(t.Name, name.Trim(), StringComparison.OrdinalIgnoreCase));
         if (type == null)
         {
            throw new ArgumentTransformationMetadataException(string.Format("'{0}' is not a view type.", name));
         }
         return type;
      }
   }

   /// <summary>
   /// Accepts only the view types of managed entities.
   /// </summary>
   [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
   public class ValidateViewTypeAttribute : ValidateArgumentsAttribute
   {
      protected override void Validate(object arguments, EngineIntrinsics engineIntrinsics)
      {
         Type type = (arguments is PSObject ? ((PSObject)arguments).BaseObject : arguments) as Type;
         // Accepts only concrete types derived from EntityViewBase; null, a non-Type value or an
         // abstract type all fail.
         if (type == null || !typeof(EntityViewBase).IsAssignableFrom(type) || type.IsAbstract)
         {
            throw new ValidationMetadataException(string.Format("'{0}' is not the view type of a managed entity.", arguments));
         }
      }
   }
}
