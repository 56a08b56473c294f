/*
 * Sets the iSCSI name and CHAP authentication settings of iSCSI host bus adapters and writes each
 * updated adapter to the pipeline. Like the target cmdlet, it tracks value-type parameters through
 * Specified flags and treats string parameters as given when they are not null.
 * TryValidateParameterList_OnBeginProcessing checks the six CHAP inputs as a group before any
 * adapter is processed. GetMoListFromCmdletParameter supplies the adapters to the base class.
 * DoWork confirms each adapter with ShouldProcess and calls SetVMHostIScsiHba once per adapter.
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
   [Cmdlet(VerbsCommon.Set, "VMHostHba", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   
   public class SetVMHostHba : Util10Ps.BaseCmdlet.BaseCmdlet
   {

      /// <summary>
      /// This one constant serves as both the parameter set name and the alias of the IScsiHba
      /// parameter, so every parameter below belongs to that single set.
      /// </summary>
      private const string ISCSI_PARAMETER_SET = "IScsi";

      public SetVMHostHba()
      {
         // Only the two Specified-flagged parameters are put on the skip list, because this cmdlet
         // has no Inherit parameters.
         _parameterBackupHelper.SetPropertySkipList("MutualChapEnabled",
                                                    "ChapType");
      }

      [Alias(ISCSI_PARAMETER_SET)]
      [Parameter(ParameterSetName = ISCSI_PARAMETER_SET, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(IScsiHba))]
      public IScsiHba[] IScsiHba
      {
         get
         {
            return _iscsiHba;
         }

         set
         {
            _iscsiHba = value;
         }
      }
      private IScsiHba[] _iscsiHba;

      [Parameter(ParameterSetName = ISCSI_PARAMETER_SET)]
      [ValidateNotNullOrEmpty]
      public string IScsiName
      {
         get
         {
            return _iScsiName;
         }
         set
         {
            _iScsiName = value;
         }
      }
      private string _iScsiName;

      [Parameter(ParameterSetName = ISCSI_PARAMETER_SET)]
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
            _chapTypeSpecified = true;
         }
      }
      private ChapType _chapType;
      private bool _chapTypeSpecified;

      [Parameter(ParameterSetName = ISCSI_PARAMETER_SET)]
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

      [Parameter(ParameterSetName = ISCSI_PARAMETER_SET)]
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

      [Parameter(ParameterSetName = ISCSI_PARAMETER_SET)]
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

      [Parameter(ParameterSetName = ISCSI_PARAMETER_SET)]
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

      [Parameter(ParameterSetName = ISCSI_PARAMETER_SET)]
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

      [Parameter(ParameterSetName = ISCSI_PARAMETER_SET)]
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
         moList = Sdk.Util10.MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_iscsiHba).ToArray();
         parameterName = "IScsiHba";
         isServerParameterObnOnly = true;
      }

      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         // Unbound flagged values become null so the helper can tell omission from an explicit
         // value. The IScsiName parameter is not part of this check.
         ChapType? chapType = _chapTypeSpecified ? _chapType : (ChapType?)null;
         string chapName = _chapName;
         string chapPassword = _chapPassword;
         bool? mutualChapEnabled = _mutualChapEnabledSpecified ? _mutualChapEnabled : (Boolean?)null;
         string mutualChapName = _mutualChapName;
         string mutualChapPassword = _mutualChapPassword;

         SharedParameterHelper.TryValidateChapAuthenticationSettings(chapType, chapName, chapPassword, mutualChapEnabled, mutualChapName, mutualChapPassword);
      }

      protected override List<TaskInterop> DoWork(Interop.V1.VIAutomation client, List<Interop.V1.VIObjectCoreInterop> moList)
      {
         string processMessage = Strings.Core_SetVMHostHba_DoWork_ActionCaption;

         // Each element is cast to IScsiHbaInterop for the service call and cast again to IScsiHba
         // to read Device and IScsiName.
         foreach (IScsiHbaInterop iScsiHba in moList)
         {
            string action = String.Format(Strings.Core_SetVMHostHba_DoWork_ActionMessage, ((IScsiHba)iScsiHba).Device);

            if (ShouldProcess(action, action, processMessage))
            {
               // This variable needs no initial value because GetDefaultChapName always runs and
               // assigns it through its out parameter before it is read.
               bool isDefaultChapNameGenerated;
               try
               {
                  // This flag must start as false because the conditional below calls
                  // GetDefaultMutualChapName only when no MutualChapName was given. When a name is
                  // given, the supplied name is passed through and the flag stays false.
                  bool isMutualDefaultChapNameGenerated = false;

                  // The HBA's current IScsiName is used to build any default CHAP names, and
                  // _iScsiName is passed through as null when it was not bound. Left-to-right
                  // argument evaluation ensures each out flag is set before it is read.
                  WriteObject(client.StorageService.SetVMHostIScsiHba(
                     iScsiHba,
                     _iScsiName,
                     _chapTypeSpecified ? _chapType : (ChapType?)null,
                     SharedParameterHelper.GetDefaultChapName(((IScsiHba)iScsiHba).IScsiName, _chapName, _chapTypeSpecified ? _chapType : (ChapType?)null, out isDefaultChapNameGenerated),
                     isDefaultChapNameGenerated,
                     _chapPassword,
                     _mutualChapEnabledSpecified ? _mutualChapEnabled : (Boolean?)null,
                     _mutualChapName == null ? SharedParameterHelper.GetDefaultMutualChapName(((IScsiHba)iScsiHba).IScsiName, _mutualChapName, _mutualChapPassword, _mutualChapEnabledSpecified ? _mutualChapEnabled : (Boolean?)null, out isMutualDefaultChapNameGenerated) : _mutualChapName,
                     isMutualDefaultChapNameGenerated,
                     _mutualChapPassword));
               }
               catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException vimException)
               {
                  // Service errors are written as non-terminating errors, so the loop goes on to
                  // the next adapter.
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
            }
         }

         // Each updated adapter has already been written with WriteObject, so an empty task list
         // is returned.
         return new List<TaskInterop>();
      }
   }
}
