/*
 * Changes the CHAP authentication settings of iSCSI HBA targets and writes each updated target to
 * the pipeline. Value-type parameters record whether they were bound through a matching Specified
 * flag, and string parameters count as given when they are not null. Before any target is
 * processed, TryValidateParameterList_OnBeginProcessing rejects a call that sets nothing and
 * passes all eight settings, as nullable values, to a shared conflict check.
 * GetMoListFromCmdletParameter hands the targets to the base class. DoWork then confirms each
 * target with ShouldProcess and calls the storage service once per target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host.Storage
{
   [Cmdlet(VerbsCommon.Set, "IScsiHbaTarget", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   
   public class SetIScsiHbaTarget : Util10Ps.BaseCmdlet.BaseCmdlet
   {
      public SetIScsiHbaTarget()
      {
         // These four names are exactly the parameters whose presence is tracked by a Specified
         // flag rather than by a null check, and they are registered on the parameter backup
         // helper's skip list.
         _parameterBackupHelper.SetPropertySkipList("ChapType",
                                                    "MutualChapEnabled",
                                                    "InheritChap",
                                                    "InheritMutualChap");
      }

      [Parameter(ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(IScsiHbaTarget))]
      public IScsiHbaTarget[] Target
      {
         get
         {
            return _target;
         }
         set
         {
            _target = value;
         }
      }
      private IScsiHbaTarget[] _target;

      [Parameter]
      [ValidateNotNull]
      public ChapType ChapType
      {
         get
         {
            return _chapType;
         }
         set
         {
            _chapType = value;
            // ChapType is a value type and cannot be null, so this flag is the only record that
            // the user bound it; the same pattern is used by MutualChapEnabled, InheritChap and
            // InheritMutualChap.
            _chapTypeSpecified = true;
         }
      }
      private ChapType _chapType;
      private bool _chapTypeSpecified;

      [Parameter]
      [ValidateNotNullOrEmpty]
      public string ChapName
      {
         get
         {
            return _chapName;
         }
         set
         {
            _chapName = value;
         }
      }
      private string _chapName;

      [Parameter]
      [ValidateNotNullOrEmpty]
      public string ChapPassword
      {
         get
         {
            return _chapPassword;
         }
         set
         {
            _chapPassword = value;
         }
      }
      private string _chapPassword;

      [Parameter]
      [ValidateNotNull]
      public Boolean MutualChapEnabled
      {
         get
         {
            return _mutualChapEnabled;
         }
         set
         {
            _mutualChapEnabled = value;
            _mutualChapEnabledSpecified = true;
         }
      }
      private Boolean _mutualChapEnabled;
      private bool _mutualChapEnabledSpecified;

      [Parameter]
      [ValidateNotNullOrEmpty]
      public string MutualChapName
      {
         get
         {
            return _mutualChapName;
         }
         set
         {
            _mutualChapName = value;
         }
      }
      private string _mutualChapName;

      [Parameter]
      [ValidateNotNullOrEmpty]
      public string MutualChapPassword
      {
         get
         {
            return _mutualChapPassword;
         }
         set
         {
            _mutualChapPassword = value;
         }
      }
      private string _mutualChapPassword;

      [Parameter]
      [ValidateNotNull]
      public Boolean InheritChap
      {
         get
         {
            return _inheritChap;
         }
         set
         {
            _inheritChap = value;
            _inheritChapSpecified = true;
         }
      }
      private Boolean _inheritChap;
      private bool _inheritChapSpecified;

      [Parameter]
      [ValidateNotNull]
      public Boolean InheritMutualChap
      {
         get
         {
            return _inheritMutualChap;
         }
         set
         {
            _inheritMutualChap = value;
            _inheritMutualChapSpecified = true;
         }
      }
      private Boolean _inheritMutualChap;
      private bool _inheritMutualChapSpecified;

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

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The Target objects are converted to core interop objects, and parameterName names the
         // parameter they came from.
         moList = Sdk.Util10.MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_target).ToArray();
         parameterName = "Target";
         isServerParameterObnOnly = true;
      }

      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         // If none of the eight settings is given, the call would change nothing, so it fails
         // before any target is touched. String parameters carry ValidateNotNullOrEmpty, so null
         // here can only mean the parameter was not bound.
         if (!_chapTypeSpecified && _chapName == null && _chapPassword == null &&
             !_mutualChapEnabledSpecified && _mutualChapName == null && _mutualChapPassword == null &&
             !_inheritChapSpecified && !_inheritMutualChapSpecified)
         {
            throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Core_SetIscsiHbaTarget_TryValidateParameterList_OnBeginProcessing_NoParameterSpecified",
                                            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                                            null,
                                            null,
                                            typeof(Sdk.Types.V1.ErrorHandling.VimException.VimException),
                                            ResourceHelper.ResourceService,
                                            null);
         }

         // Unbound flagged values become null so the validator can tell an omitted switch from an
         // explicit false; for example, -InheritChap:$false yields false, while leaving it out
         // yields null.
         ChapType? chapType = _chapTypeSpecified ? _chapType : (ChapType?)null;
         string chapName = _chapName;
         string chapPassword = _chapPassword;
         bool? mutualChapEnabled = _mutualChapEnabledSpecified ? _mutualChapEnabled : (Boolean?)null;
         string mutualChapName = _mutualChapName;
         string mutualChapPassword = _mutualChapPassword;
         bool? inheritChap = _inheritChapSpecified ? _inheritChap : (Boolean?)null;
         bool? inheritMutualChap = _inheritMutualChapSpecified ? _inheritMutualChap : (Boolean?)null;

         // All eight settings are checked together because conflicts can exist between them, such
         // as CHAP names paired with inherited CHAP. Any exception thrown here stops the command
         // during begin processing.
         SharedParameterHelper.TryValidateConflictingChapAuthenticationSettings(
            chapType,
            chapName,
            chapPassword,
            mutualChapEnabled,
            mutualChapName,
            mutualChapPassword,
            inheritChap,
            inheritMutualChap);
      }

      protected override List<TaskInterop> DoWork(Interop.V1.VIAutomation client, List<Interop.V1.VIObjectCoreInterop> moList)
      {
         string processMessage = Strings.Core_SetIScsiHbaTarget_DoWork_ActionCaption;

         // Each element is cast to IScsiHbaTargetInterop to read Address, Port and IScsiHbaName.
         // An element of another type would raise InvalidCastException.
         foreach (IScsiHbaTargetInterop iScsiHba in moList)
         {
            var target = String.Format("{0}:{1}", iScsiHba.Address, iScsiHba.Port);
            var action = String.Format(Strings.Core_SetIScsiHbaTarget_DoWork_ActionMessage, target);
            if (ShouldProcess(action, action, processMessage))
            {
               bool isDefaultChapNameGenerated;
               bool isMutualDefaultChapNameGenerated;

               try
               {
                  // C# evaluates arguments left to right, so GetDefaultChapName has assigned its
                  // out flag before isDefaultChapNameGenerated is read as the next argument; the
                  // mutual name and its flag follow the same order. The default names are computed
                  // for each target from that target's own IScsiHbaName.
                  WriteObject(client.StorageService.SetIScsiHbaTarget(
                     iScsiHba,
                      _chapTypeSpecified ? _chapType : (ChapType?)null,
                     SharedParameterHelper.GetDefaultChapName(iScsiHba.IScsiHbaName, _chapName, _chapTypeSpecified ? _chapType : (ChapType?)null, out isDefaultChapNameGenerated),
                     isDefaultChapNameGenerated,
                     _chapPassword,
                      _mutualChapEnabledSpecified ? _mutualChapEnabled : (Boolean?)null,
                     SharedParameterHelper.GetDefaultMutualChapName(iScsiHba.IScsiHbaName, _mutualChapName, _mutualChapPassword, _mutualChapEnabledSpecified ? _mutualChapEnabled : (Boolean?)null, out isMutualDefaultChapNameGenerated), 
                     isMutualDefaultChapNameGenerated, 
                     _mutualChapPassword,
                      _inheritChapSpecified ? _inheritChap : (Boolean?)null,
                      _inheritMutualChapSpecified ? _inheritMutualChap : (Boolean?)null));
               }
               catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException vimException)
               {
                  // The error is reported as non-terminating, so one failed target does not stop
                  // the remaining targets in the loop.
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
            }
         }

         // Results are written directly with WriteObject, so no tasks are handed back to the base
         // class.
         return new List<TaskInterop>();
      }
   }
}
