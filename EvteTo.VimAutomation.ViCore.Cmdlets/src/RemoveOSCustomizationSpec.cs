/*
 * Implements the Remove-OSCustomizationSpec cmdlet, which deletes customization specifications
 * through the shared ViCore service rather than the client passed to DoWork.
 * GetMoListFromCmdletParameter supplies the bound specs as the object list.
 * CreateConnectionDispatchHelper builds the dispatch helper with false as its second argument.
 * DoWork confirms and removes each spec in turn. Failures are written as non-terminating errors,
 * so one failed spec does not stop the rest, and no tasks are returned.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;

   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

   /// <summary>
   /// This cmdlet removes OS customization specifications.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "OSCustomizationSpec", DefaultParameterSetName = "DefaultSet", SupportsShouldProcess = true,
           ConfirmImpact = ConfirmImpact.High)]
   public class RemoveOSCustomizationSpec : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      private OSCustomizationSpec[] _customizationSpec;
      private EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] _server;

      /// <summary>
      /// Returns null, declaring no affected object types.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      /// <summary>
      /// Gets or sets the Customization Specification.
      /// </summary>
      [Parameter(ParameterSetName = "DefaultSet", Position=0, ValueFromPipeline=true)]
      [Alias("Spec", "CustomizationSpec")]
      [ValidateNotNullOrEmpty]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(new Type[] { typeof(OSCustomizationSpec) })]
      public OSCustomizationSpec[] OSCustomizationSpec
      {
         get { return _customizationSpec;}
         // Values bound through the Spec or CustomizationSpec alias also reach this setter.
         // ValidateNotNullOrEmpty rejects a null or empty array before the setter runs.
         set { _customizationSpec = value; }
      }

      /// <summary>
      /// Transformed to VIServer with the Critical flag set, like the Server parameters of the
      /// other removal cmdlets.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.VIServer) }, Critical = true)]
      public EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Reads the OSCustomizationSpec property and reports the alias CustomizationSpec as the
         // parameter name, with isServerParameterObnOnly set to true.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(this.OSCustomizationSpec);
         parameterName = "CustomizationSpec";
         isServerParameterObnOnly = true;
      }
      /// <summary>
      /// Creates and returns instance of the ConnectionDispatchHelper class.
      /// </summary>
      /// <param name="writeNonTerminatingErrorDelegate">The function to be called when an
      /// non-terminate error is found.</param>
      /// <returns>The ConnectionDispatchHelper instance.</returns>
      protected override ConnectionDispatchHelper CreateConnectionDispatchHelper(WriteNonTerminatingErrorDelegate writeNonTerminatingErrorDelegate)
      {
         return new ConnectionDispatchHelper(writeNonTerminatingErrorDelegate, false);
      }

      public RemoveOSCustomizationSpec()
      {
         // The inherited _opName comes from a resource key and also serves as the action text in
         // ShouldProcess below.
         this._opName = ResourceHelper.ResourceService.GetString("Core_RemoveCustomizationSpec_Ctor_OperationName");
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // NullToDefault guards the downcast to OSCustomizationSpecInterop against a null moList.
         List<OSCustomizationSpecInterop> specs = CommonUtil.DowncastList<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop, OSCustomizationSpecInterop>(CommonUtil.NullToDefault(moList));

         // Checks the bound parameter rather than moList. When the parameter is null, nothing is
         // removed and an empty list is returned.
         if (OSCustomizationSpec != null)
         {
            foreach (OSCustomizationSpecInterop spec in specs)
            {
               // The two-argument ShouldProcess shows the spec name as the target and _opName as
               // the action.
               if (ShouldProcess(spec.Name, _opName))
               {
                  try
                  {
                    // Goes through the shared service factory. The client argument is read only
                    // for its ConnectionId when a general error is reported.
                    ViCoreServiceFactory.ViCoreService.RemoveCustomizationSpec(spec);
                  }
                  catch (VimException vimEx)
                  {
                     // This handler must come before the general Exception handler, because C#
                     // rejects a catch for a derived type placed after a catch for its base.
                     _messageHelper.WriteNonTerminatingError(vimEx);
                  }
                  catch (Exception ex)
                  {
                     // Any other exception is reported with the client's connection id, and the
                     // loop moves to the next spec.
                     MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
                  }
               }
            }
         }

         // Always returns an empty list, because removal here collects no TaskInterop.
         return new List<TaskInterop>();
      }
   }
}
