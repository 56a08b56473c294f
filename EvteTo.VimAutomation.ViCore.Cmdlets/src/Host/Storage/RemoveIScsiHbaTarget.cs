using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host.Storage
{
   /// <summary>
   /// Removal is confirmed at High impact, so PowerShell prompts by default for each target unless
   /// -Confirm:$false is given.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "IScsiHbaTarget", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   
   public class RemoveIScsiHbaTarget : Util10Ps.BaseCmdlet.BaseCmdlet
   {

      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(IScsiHbaTarget))]
      public IScsiHbaTarget[] Target
      {
         get
         {
            return _iScsiHbaTarget;
         }
         set
         {
            _iScsiHbaTarget = value;
         }
      }
      private IScsiHbaTarget[] _iScsiHbaTarget;

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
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
      private VIServer[] _server;

      /// <summary>
      ///    <para type="description">
      ///       Specifies the list of Affected Object Types for this cmdlet.
      ///       Affected object types are types of objects that are being modified by the cmdlet.
      ///       Cmdlet acts this way if its verb is one of the following: "new", "copy", "move", "export", "import", "remove", "set", "add".
      ///       If defined, the cmdlet will provide more specific information about influences confirmation messages.
      ///    </para>
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null; // cmdlet is explicitly created with parameterless constructor to pass this rule
         }
      }

      /// <summary>
      /// Feeds the pipeline or parameter targets to the base cmdlet, which resolves them and passes
      /// them on to DoWork as moList.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = Sdk.Util10.MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_iScsiHbaTarget).ToArray();
         parameterName = "IScsiHbaTarget";
         // Server only resolves names given for Target; objects already bound keep their own
         // server.
         isServerParameterObnOnly = true;
      }
      
      protected override List<TaskInterop> DoWork(Interop.V1.VIAutomation client, List<Interop.V1.VIObjectCoreInterop> moList)
      {
         string processMessage = Strings.Core_RemoveIScsiHbaTarget_DoWork_ActionCaption;

         foreach (IScsiHbaTargetInterop iScsiHbaTarget in moList)
         {
            var target = String.Format("{0}:{1}", iScsiHbaTarget.Address, iScsiHbaTarget.Port);
            var action = String.Format(Strings.Core_RemoveIScsiHbaTarget_DoWork_ActionMessage, target);
            if (ShouldProcess(action, action, processMessage))
            {
               // A VimException on one target is written as a non-terminating error, so the
               // remaining targets are still processed.
               try
               {
                  client.StorageService.RemoveIScsiHbaTarget(iScsiHbaTarget);
               }
               catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException vimException)
               {
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
            }
         }

            // Removal runs synchronously here, so no tasks are handed back to the base cmdlet.
            return new List<TaskInterop>();
         }
   }
}
