/*
 * Sets a custom attribute's value on each inventory item bound to Entity. The resulting annotation
 * objects go straight to the pipeline instead of being returned as tasks. DoWork first turns the
 * CustomAttribute argument into a name valid for the client's connection. A plain string is used
 * as given, and a wildcard string must match exactly one attribute on that connection. An
 * attribute object must belong to that same connection. The name and Value are then applied to
 * every entity that passes confirmation, and a VimException on one entity is reported without
 * stopping the others.
 */
using System.Collections.Generic;
using System.Management.Automation;
using System.Text;

using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using StringWrapper = EvteTo.VimAutomation.Sdk.Interop.V1.StringWrapper;
using DistinguishedName = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Sets the value of an annotation
   /// </summary>
   public partial class SetAnnotation : Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Overrides

      /// <summary>
      /// The MO types that this cmdlet works with.
      /// </summary>
      protected override System.Type[] AffectedObjectTypes
      {
         // Lists the same six types the Entity parameter's transformation accepts.
         get { return new[] { typeof(VirtualMachine), typeof(ResourcePool), typeof(Folder), typeof(VMHost), typeof(Cluster), typeof(Datacenter) }; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<InventoryItemInterop>(Entity).ToArray();
         parameterName = "Entity";
         // Unlike RestartVMHost, this cmdlet reports false for the flag.
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Calls services API methods needed to process the cmdlet.
      /// </summary>
      /// <param name="client">VI Automation client</param>
      /// <param name="moList">List of managed objects.</param>
      /// <returns>An empty list of tasks.</returns>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // The name is resolved once per call and outside the try block. A resolution failure is
         // therefore not caught by the per-entity handler and ends this call before any entity is
         // changed.
         string customName = GetCustomAttributeNameFromConnection(client.ConnectionId);

         foreach (InventoryItemInterop item in moList)
         {
            try
            {
               // With name "Owner" and Value "Ops", the parameter text reads "Entity: <entity>,
               // Name: Owner, Value: Ops, ", including the trailing separator.
               string action = string.Format(Strings.Core_SetAnnotationValue_DoWork_ActionMessage, GetSpecifiedParameters(item, customName));
               string caption = Strings.Core_SetAnnotationValue_DoWork_ActionCaption;
               // This overload takes a description, a warning and a caption; the warning is left
               // empty, so only the formatted action and caption appear.
               if (ShouldProcess(action, "", caption))
               {
                  // Each returned annotation is written as soon as it is received; nothing is
                  // gathered for the return value.
                  IEnumerable<Interop.V1.AnnotationManagement.AnnotationInterop> result = client.InventoryService.SetAnnotationValue(item, customName, Value);
                  foreach (Interop.V1.AnnotationManagement.AnnotationInterop interop in result)
                  {
                     WriteObject(interop);
                  }
               }
            }
            catch (Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
            {
               _messageHelper.WriteNonTerminatingError(ex);
            }
         }

         // No tasks are produced, so the base cmdlet has nothing to track or wait on.
         return new List<TaskInterop>();
      }

      private string GetCustomAttributeNameFromConnection(string connectionID)
      {
         string customAttributeName = null;
         // StringWrapper containing wildcards.
         if (CustomAttribute is Sdk.Interop.V1.StringWrapper)
         {
            StringWrapper strWrapper = (StringWrapper)CustomAttribute;
            // A pattern such as "Own*" has to be looked up, because the server needs a concrete
            // attribute name.
            if (WildcardPattern.ContainsWildcardCharacters(strWrapper.String))
            {
               customAttributeName = ResolveCustomAttributeName(connectionID, strWrapper.String);
            }
            else
            {
               // StringWrapper containing name without wildcards.
               customAttributeName = strWrapper.String;
            }
         }
         // CustomAttribute type
         else
         {
            // An attribute taken from a different server connection cannot be applied through this
            // client, so the mismatch is rejected with both the attribute name and the connection
            // in the error.
            if (connectionID != DistinguishedName.GetConnectionDn(CustomAttribute.Uid))
            {
               throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                  "Core_SetAnnotationValue_DoWork_DispatchMismatch", ErrorCategory.InvalidOperation, null, null,
                  typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, null,
                  CustomAttribute.Name, connectionID);
            }
            customAttributeName = CustomAttribute.Name;
         }
         return customAttributeName;
      }

      /// <summary>
      /// Looks the pattern up only on the given connection. It returns the matched attribute's real
      /// name, so "Own*" yields "Owner" when that is the single match.
      /// </summary>
      private static string ResolveCustomAttributeName(string connectionID, string name)
      {
         string customAttributeName = null;
         List<string> connectionList = new List<string> { connectionID };
         Sdk.Interop.V1.CoreServiceFactory.CoreService.CreateObnCache();
         List<Sdk.Interop.V1.NamedObjectInterop> customAttributes = Sdk.Interop.V1.CoreServiceFactory.CoreService.GetObn(
             connectionList, new[] { name }, new[] { typeof(CustomAttribute) }, null);

         // Only exactly one match is accepted. If "Own*" matched both "Owner" and "OwnerEmail",
         // the next branch would throw instead of picking one.
         if (customAttributes.Count == 1)
         {
            customAttributeName = customAttributes[0].Name;
         }
         else if (customAttributes.Count > 1)
         {
            // If more than 1 item is found, throw an exception.
            throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Core_ObnSelector_SelectObjectByNameCore_MoreResultsThanExpected", ErrorCategory.ObjectNotFound, null, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, connectionID,
               "CustomAttribute", name);
         }
         else
         {
            // Zero matches throws a not-found error naming the pattern and connection.
            throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Core_SetAnnotation_ResolveCustomAttributeName_ObjectNotFound", ErrorCategory.ObjectNotFound, null, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, connectionID, name);
         }
         // Reached only from the single-match branch, so the value is never null here.
         return customAttributeName;
      }

      private string GetSpecifiedParameters(InventoryItemInterop entity, string name)
      {
         StringBuilder builder = new StringBuilder();
         builder.AppendFormat("{0}: {1}, ", "Entity", entity);
         builder.AppendFormat("{0}: {1}, ", "Name", name);
         builder.AppendFormat("{0}: {1}, ", "Value", Value);

         return builder.ToString();
      }

      #endregion
   }
}
