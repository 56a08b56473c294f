using System;
using System.IO;
using System.Management.Automation;
using System.Security;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Types;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Copy a local file to/from a VM guest OS
   /// </summary>
   [Cmdlet(VerbsCommon.Copy, "VMGuestFile", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class CopyVMGuestFile : BaseCmdlet
   {
      #region Constants

      private const string PARAM_SET_GUEST_TO_LOCAL = "GuestToLocal";
      private const string PARAM_SET_LOCAL_TO_GUEST = "LocalToGuest";

      #endregion

      #region Backing fields

      private string[] _source;
      private string _destination;
      private bool _guestToLocal;
      private bool _localToGuest;
      private bool _force;
      private PSCredential _hostCredential;
      private string _hostUser;
      private SecureString _hostPassword;
      private PSCredential _guestCredential;
      private string _guestUser;
      private SecureString _guestPassword;
      /// <summary>
      /// Default wait for guest tools is 20 seconds unless ToolsWaitSecs is given.
      /// </summary>
      private int _toolsWaitSecs = 20;
      /// <summary>
      /// Default sentinel that the base cmdlet replaces when VM is not bound.
      /// </summary>
      private VirtualMachine[] _vm = DefaultVmValue.ArrayInstance;
      private VIServer[] _server;

      private List<string> _resolvedPaths = new List<string>();

      #endregion
      
      #region Cmdlet parameters

      /// <summary>
      /// Local or guest OS paths of the file(s) to copy.
      /// </summary>
      [Parameter(ParameterSetName = PARAM_SET_GUEST_TO_LOCAL, Mandatory = true, Position = 0)]
      [Parameter(ParameterSetName = PARAM_SET_LOCAL_TO_GUEST, Mandatory = true, Position = 0, ValueFromPipelineByPropertyName = true)]
      [Alias("FullName")]
      public string[] Source
      {
         get { return _source; }
         set { _source = value; }
      }

      /// <summary>
      /// Local or guest OS path of the destination to copy to.
      /// </summary>
      [Parameter(Mandatory = true, Position = 1)]
      public string Destination
      {
         get { return _destination; }
         set { _destination = value; }
      }

      /// <summary>
      /// Whether to use the "GuestToLocal" parameter set.
      /// </summary>
      [Parameter(ParameterSetName = PARAM_SET_GUEST_TO_LOCAL, Mandatory = true)]
      public SwitchParameter GuestToLocal
      {
         get { return _guestToLocal; }
         set { _guestToLocal = value; }
      }

      /// <summary>
      /// Whether to use the "LocalToGuest" parameter set.
      /// </summary>
      [Parameter(ParameterSetName = PARAM_SET_LOCAL_TO_GUEST, Mandatory = true)]
      public SwitchParameter LocalToGuest
      {
         get { return _localToGuest; }
         set { _localToGuest = value; }
      }

      /// <summary>
      /// If this switch is specified, overwrite existing files.
      /// </summary>
      [Parameter]
      public SwitchParameter Force
      {
         get { return _force; }
         set { _force = value; }
      }

      #region VIServer agnostic parameters - SDK VM and VMHost

      /// <summary>
      /// VM to copy file from/to.
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 2)]
      [ObnArgumentTransformation(new Type[] { typeof(VirtualMachine) })]
      [ProviderContext(AcceptableType = typeof(VirtualMachine))]
      [ViParameter(Mandatory = true)]
      public VirtualMachine[] VM
      {
         get { return _vm; }
         set { _vm = value; }
      }

      #endregion

      #region OS credential parameters

      /// <summary>
      /// Host credential as a PSCredential object.
      /// </summary>
      [Parameter]
      [Alias("HC")]
      public PSCredential HostCredential
      {
         get { return _hostCredential; }
         set { _hostCredential = value; }
      }

      /// <summary>
      /// Host user name.
      /// </summary>
      [Parameter]
      [Alias("HU")]
      public string HostUser
      {
         get { return _hostUser; }
         set { _hostUser = value; }
      }

      /// <summary>
      /// Host user password.
      /// </summary>
      [Parameter]
      [SecureStringArgumentTransformation]
      [Alias("HP")]
      public SecureString HostPassword
      {
         get { return _hostPassword; }
         set { _hostPassword = value; }
      }

      /// <summary>
      /// Guest credential as a PSCredential object.
      /// </summary>
      [Alias("GC")]
      [Parameter]
      public PSCredential GuestCredential
      {
         get { return _guestCredential; }
         set { _guestCredential = value; }
      }

      /// <summary>
      /// Guest user name.
      /// </summary>
      [Alias("GU")]
      [Parameter]
      public string GuestUser
      {
         get { return _guestUser; }
         set { _guestUser = value; }
      }

      /// <summary>
      /// Guest user password
      /// </summary>
      [Parameter]
      [SecureStringArgumentTransformation]
      [Alias("GP")]
      public SecureString GuestPassword
      {
         get { return _guestPassword; }
         set { _guestPassword = value; }
      }

      /// <summary>
      /// Seconds to wait for tools to be available
      /// </summary>
      [Parameter]
      public int ToolsWaitSecs
      {
         get { return _toolsWaitSecs; }
         set { _toolsWaitSecs = value; }
      }

      #endregion

      #region VIServer agnostic parameters - regular

      /// <summary>
      /// Specifies the server(s) on which the operation will be invoked.
      /// If not set, default server(s) will be used.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      #endregion

      #region BaseCmdlet overrides

      /// <summary>
      /// Overrides base class.  Returns list of all VIConnections that belong to the specified VIServers 
      /// of the given VIObjects and the specified VIServers.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }

      /// <summary>
      /// Returns null - no Set- verb.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }
      
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Cleared per record so sources from earlier pipeline input are not copied again.
         _resolvedPaths.Clear();

         List<VimException> exceptions = new List<VimException>();

         if (_localToGuest)
         {
            foreach(string path in _source)
            {
               string expandedPath = FileSystemHelper.GetExpandedPath(path, SessionState.Path);
               // A wildcard source is accepted even when nothing matches locally, because the
               // wildcard test uses the raw path. An existing file or folder is accepted as is.
               if (System.IO.File.Exists(expandedPath) || System.IO.Directory.Exists(expandedPath)
                   || WildcardPattern.ContainsWildcardCharacters(path))
               {
                  // Wildcards are not supported in the folder part of the source path.
                  if (WildcardPattern.ContainsWildcardCharacters(Path.GetDirectoryName(expandedPath)))
                  {
                     exceptions.Add(ExceptionHelper.CreateClientSideException(
                                                        "ViCore_CopyVmGuestFile_TryValidateParameterList_OnBeginProcessing_WildcardInFolder",
                                                        ErrorCategory.ObjectNotFound, path,
                                                        null,
                                                        typeof(VimException),
                                                        ResourceHelper.ResourceService,
                                                        null,
                                                        path));
                  }
                  else
                  {
                     // The expanded, provider-free path is what is sent to the copy call.
                     _resolvedPaths.Add(expandedPath);
                  }
               }
               else
               {
                  // A missing local source is reported as an error and left out of the copy.
                  exceptions.Add(ExceptionHelper.CreateClientSideException(
                                                     "Core_CopyVmGuestFile_TryValidateParameterList_OnBeginProcessing_SourceFileMissing",
                                                     ErrorCategory.ObjectNotFound, path,
                                                     null,
                                                     typeof(VimException),
                                                     ResourceHelper.ResourceService,
                                                     null,
                                                     path));
               }
            }
         }
         else if (_guestToLocal)
         {
            // Guest paths cannot be checked from here, so they are passed on unchanged.
            _resolvedPaths.AddRange(_source);
         }

         // Taken before the errors are reported. The record is processed whenever at least one
         // path is valid, and the invalid ones still show as errors.
         bool result = _resolvedPaths.Count != 0;
         for (int i = 0; i < exceptions.Count; i++)
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(exceptions[i]);
         }

         return result;
      }

      /// <summary>
      /// Overrides base class.  Validates the parameter list early by expanding the path and validating connection
      /// for both local and guest OS files.
      /// </summary>
      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         // Validate local destination in advance
         if (_guestToLocal)
         {
            // Expanded to a full local path so the existence checks and the copy call use the same
            // absolute path.
            _destination = FileSystemHelper.GetExpandedPath(_destination, SessionState.Path);
         }

         if (_guestToLocal)
         {
            // Rules for a GuestToLocal destination: a path ending in the separator, such as
            // "C:\out\", must be an existing folder. Any other path, such as "C:\out\a.txt", must
            // have an existing parent folder, here "C:\out". Force bypasses both checks.
            DirectoryInfo destinationDirInfo = new DirectoryInfo(_destination);
            // If we destination is a dir, but does not exist or the directory's parent does not exist and force option is not specified
            if (((!_destination.EndsWith(Path.DirectorySeparatorChar.ToString()) || destinationDirInfo.Exists)
                 && (_destination.EndsWith(Path.DirectorySeparatorChar.ToString()) || destinationDirInfo.Parent.Exists)))
            {}
            else if (_force == false)
            {
                  
               // Terminating, because no copy can succeed without a usable destination.
               throw ExceptionHelper.MakeDistributedTerminatingError(
                  ExceptionHelper.CreateClientSideException(
                                                     "Core_CopyVmGuestFile_TryValidateParameterList_OnBeginProcessing_InvalidDestination",
                                                     ErrorCategory.ObjectNotFound, _destination,
                                                     null,
                                                     typeof(VimException),
                                                     ResourceHelper.ResourceService,
                                                     null,
                                                     _destination));
            }

         }

         // Check for null explicitly in case password is a zero length string.
         if (_hostCredential != null || _hostUser != null)
         {
            // Host credentials are checked only when some were given, and the user may be prompted
            // through Host.UI. With neither set, nulls are passed to the copy call.
            SharedParameterHelper.TryValidateCredential(_hostCredential, ref _hostUser, ref _hostPassword, "host", true,
                                                               Host.UI);
         }
      }

      /// <summary>
      /// Overrides base class.  Prepares moList for processing from cmdlet parameters.
      /// </summary>
      /// <param name="moList">Returned object instances for processing</param>
      /// <param name="parameterName">Name of parameter corresponding to moList.</param>
      /// <param name="isServerParameterObnOnly">Always set to true here</param>
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         // The VM list is the set of objects the base class processes, grouped by connection for
         // DoWork.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_vm);
         parameterName = "VM";
         // VM objects are not looked up by name on the servers from Server.
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Overrides base class.  Does the work, via invocation to VimClient APIs.
      /// </summary>
      /// <param name="client">VIAutomation client to use for processing objects in the list.</param>
      /// <param name="moList">List of objects to process with the client.</param>
      /// <returns>List of opaque TaskInterop values representing VIM tasks that should be modeled as VIM Tasks (as 
      /// opposed to finished <typeref name="TaskInterop">TaskInterop</typeref> objects.
      /// Returned as a list, since the client API may reasonably return multiple tasks for parallel execution.</returns>
      protected override List<TaskInterop> DoWork(VIAutomation client,
                                                  List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Guest credentials are checked once per client before any copy, and may prompt through
         // Host.UI.
         SharedParameterHelper.TryValidateGuestCredentials(client, _guestCredential, ref _guestUser, ref _guestPassword, Host.UI);

         foreach (VirtualMachineInterop vmInterop in moList)
         {
            foreach (string path in _resolvedPaths)
            {
               try
               {
                  // The message names the direction: with GuestToLocal the source is the VM and
                  // the target is the host, otherwise the reverse.
                  string actionMessage = string.Format(Strings.Core_CopyVmGuestFile_DoWork_ActionMessage,
                     path, GuestToLocal ? "VM '" + vmInterop.Name+ "'" : "host", Destination, 
                     GuestToLocal ? "host" : "VM '" + vmInterop.Name + "'");
                  string actionCaption = Strings.Core_CopyVmGuestFile_DoWork_ActionCaption;

                  // With -WhatIf or a declined confirmation, the pair is skipped without error.
                  if (ShouldProcess(actionMessage, actionMessage, actionCaption))
                  {
                     // One copy per VM and per path, so n VMs with m paths give n*m calls, all to
                     // the same destination.
                     client.VmGuestService.CopyGuestFile(vmInterop, path,
                        _destination, _hostUser, _hostPassword,
                        _guestUser, _guestPassword, _toolsWaitSecs, _force, _guestToLocal);
                  }
               }
               catch (VimException vimException)
               {
                  // Errors are reported per VM and path pair, so the remaining copies still run.
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
               catch (Exception ex)
               {
                  MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
               }
            }
         }
         // The copies finish inside the calls above, so there are no tasks to return.
         return new List<TaskInterop>();
      }
      #endregion
   }
}
