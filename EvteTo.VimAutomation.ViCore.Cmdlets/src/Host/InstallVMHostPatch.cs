using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Security;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using VMCmdlets = EvteTo.VimAutomation.ViCore.Cmdlets.Commands;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para type="synopsis">Installs host patches.</para>
   /// <para type="description">The Install-VMHostPatch cmdlet installs host patches.
   /// Host path requires that the path specified points to the datastore on a particular host.
   /// The Web path requires that the server has outbound Internet access.
   /// The Local path requires that the file is located on the client file system. 
   /// The Local path requires that you specify credentials of a user who has administrative 
   /// privileges on the host.
   /// After successful update of a host in vCenter Server system, it is recommended to update the 
   /// Host Customization for this host as the old version may be incompatible.</para>
   /// </summary>
   /// 
   /// <example>
	///   <code>
   ///     PS C:\&gt; Get-VMHost -Name '&lt;host_name&gt;' | Install-VMHostPatch -WebPath '&lt;WebPath&gt;/&lt;patch_file&gt;.zip'
	///   </code>
	///   <para>Installs a host patch to a specified host.</para>
	/// </example>
   /// 
   [Cmdlet("Install", "VMHostPatch", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
	public class InstallVMHostPatch : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
	{
      #region PS Parameters

      /// <summary>
      /// <para type="description">Specifies the host to patch. You can retrieve a host object using the Get-VMHost cmdlet.</para>
      /// </summary>
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [VmHostContextParameter]
      [ObnArgumentTransformation(typeof(VMHost))]
      [Alias("Host")]
      [ProviderContextAttribute(AcceptableType = typeof(VMHost), SearchUp = true)]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }
      /// <summary>
      /// Starts at the default host placeholder rather than null, so a host can still come from
      /// context when the parameter is not bound.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;


		/// <summary>
		/// <para type="description">Specifies the path to the archive file containing the patch. The specified path must point to a file in the datastore to which the host is connected.</para>
		/// </summary>
		[Parameter(Mandatory = true, ParameterSetName = "HostPath")]
		[ValidateNotNullOrEmpty]
		public string[] HostPath
		{
			get { return _hostPath; }
			set { _hostPath = value; }
		}
      private string[] _hostPath;


		/// <summary>
		/// <para type="description">Specifies the URL of the patch file. If you do not specify a protocol prefix for the URL, Install-VMHostPatch uses HTTP.</para>
		/// </summary>
		[Parameter(Mandatory = true, ParameterSetName = "WebPath")]
		[ValidateNotNullOrEmpty]
		public string[] WebPath
		{
			get { return _webPath; }
			set { _webPath = value; }
		}
      private string[] _webPath;


		/// <summary>
		/// <para type="description">Specifies the path to the archive file containing the patch. The specified path must point to a file on the client file system.</para>
		/// </summary>
		[Parameter(Mandatory = true, ParameterSetName = "LocalPath")]
		[ValidateNotNullOrEmpty]
		public string[] LocalPath
		{
			get { return _localPath; }
			set { _localPath = value; }
		}
      private string[] _localPath;

      
      /// <summary>
		/// <para type="description">The host user name. This value is required if the Local path is used.</para>
		/// </summary>
		[Parameter(ParameterSetName = "LocalPath")]
		[ValidateNotNullOrEmpty]
		public string HostUsername
		{
			get { return _hostUsername; }
			set { _hostUsername = value; }
		}
		private string _hostUsername;


      /// <summary>
		/// <para type="description">The host password. This value is required if the Local path is used.</para>
		/// </summary>
		[SecureStringArgumentTransformation]
      [Parameter(ParameterSetName = "LocalPath")]
		public SecureString HostPassword
		{
			get { return _hostPassword; }
			set { _hostPassword = value; }
		}
		private SecureString _hostPassword;


		/// <summary>
		/// <para type="description">A PSCredential object that contains user name and password data for the host. This value is required if the Local path is used.</para>
		/// </summary>
		[Parameter(ParameterSetName = "LocalPath")]
      [ValidateNotNullOrEmpty]
      public PSCredential HostCredential
		{
			get { return _hostCredential; }
			set { _hostCredential = value; }
		}
      PSCredential _hostCredential;


      /// <summary>
      /// <para type="description">Specifies one or more <c>VIServer</c> objects representing active connections to vCenter Server systems. If you do not specify this parameter, the cmdlet performs the operation on the default servers.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private VIServer[] _server;


      /// <summary>
      /// <para type="description">Indicates that the cmdlet runs asynchronously.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }
      private bool _runAsync;
      #endregion

      #region Overridables
      /// <summary>
      /// When RunAsync is set, the base cmdlet treats the run as asynchronous.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }
      #endregion

      #region IValidatingCmdlet implementation
      protected override System.Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      #endregion

      protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
        out string parameterName, out bool isScalarCmdlet)
      {
         // isScalarCmdlet is set to true, so the base cmdlet handles the host list as a scalar
         // parameter.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost);
         parameterName = "VMHost";
         isScalarCmdlet = true;
      }

      /// <summary>
      /// Runs for every pipeline record before DoWork, replacing the web and local path arrays with
      /// their checked versions.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Resolve and validate web path.
         if (_webPath != null && _webPath.Length > 0)
         {
            // Throws when none of the URLs exists, which stops the record before any host is
            // touched.
            ValidateWebPath();
         }

         // Resolve, validate, and try loading secret parameters from credential object are present.
         if (_localPath != null && _localPath.Length > 0)
         {
            ValidateLocalPath();

            // Try load user name and password from PSCredentials object, if not already supplied.
            EvteTo.VimAutomation.ViCore.Util10Ps.SharedParameterHelper.TryValidateCredential(
               _hostCredential, ref _hostUsername, ref _hostPassword, "host", true, Host.UI);

         }
         
         return true;
      }

		protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
		{
			var toReturn = new List<TaskInterop>();

			// A null list leaves the result empty instead of throwing.
			if (moList != null)
            {
               string operationName = Strings.Core_InstallVMHostPatch_OperationName;
               string shouldProcessCaption = Strings.Core_InstallVMHostPatch_DoWork_ActionCaption;

               string[] paths = null;
               bool useFromUserSystem = false;
               // Only one parameter set can be bound, so at most one of the three arrays is set;
               // the order of checks only picks that one.
               if (_hostPath != null && _hostPath.Length > 0)
               {
                  paths = _hostPath;
               }
               else if (_webPath != null && _webPath.Length > 0)
               {
                  paths = _webPath;
			   }
               else if (_localPath != null && _localPath.Length > 0)
               {
                  paths = _localPath;
                  // Local files go through a separate call that also sends the host credentials;
                  // datastore and web paths do not need them.
                  useFromUserSystem = true;
			   }

               foreach (VMHostInterop vmHost in moList)
               {
                  var target = string.Format(Strings.Core_InstallVMHostPatch_DoWork_ActionMessage, operationName, vmHost.Name);
                  if (ShouldProcess(target, target, shouldProcessCaption))
                  {
                     try
                     {
                        // Verify host state.
                        SharedParameterHelper.VerifyVmHostState(vmHost, VMHostState.Maintenance);

                        // One task is added per host, and it carries every path for that host, not
                        // one task per path.
                        toReturn.Add(useFromUserSystem ? 
                           client.SystemManagementService.InstallVMHostPatchFromUserSystem(vmHost, paths, _hostUsername, _hostPassword) :
						   client.SystemManagementService.InstallVMHostPatch(vmHost, paths));
                     }
                     catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException e)
                     {
                        // A failure on one host is written as non-terminating, so the other hosts
                        // are still patched.
                        _messageHelper.WriteNonTerminatingError(e);
                     }
                  }
               }
            }

			return toReturn;
		}
		
		/// <summary>
		/// Keeps the URLs that exist and reports each missing one as a non-terminating error. The
		/// call throws only when none is left.
		/// </summary>
		private void ValidateWebPath()
		{
			var validPaths = new List<string>();
			foreach (string path in _webPath.Unique())
			{
				if (SharedParameterHelper.IsUrlValidAndExisting(path))
				{
					// Unique() has already removed duplicates, so this check only matters if two
					// entries compare as different there but equal here.
					if (!validPaths.Contains(path))
						validPaths.Add(path);
				}
				else
				{
					_messageHelper.WriteNonTerminatingError(
                  ExceptionHelper.NewInvalidArgument("Core_InstallVMHostPatch_ValidateWebPath_NonExistingPath", "WebPath", path));
				}
			}

			// For example, three URLs with one missing leave a two-item array and one error. Three
			// missing URLs throw.
			if (validPaths.Count > 0)
				_webPath = validPaths.ToArray();
			else
				throw ExceptionHelper.NewInvalidArgument("Core_InstallVMHostPatch_TryValidateParameterList_NoValidPathFound", "WebPath");
		}
		
		/// <summary>
		/// Expands each local path against the current session location and keeps the expanded
		/// form, so relative paths such as ".\p.zip" stay valid later.
		/// </summary>
		private void ValidateLocalPath()
		{
			var validPaths = new List<string>();

         foreach (string localPath in _localPath.Unique())
			{
				bool isLocalPathExisting = false;
				string adaptedPath = null;
				// A null or empty entry counts as missing and is reported, rather than being
				// expanded.
				if (!string.IsNullOrEmpty(localPath))
				{
					adaptedPath = FileSystemHelper.GetExpandedPath(localPath, SessionState.Path);
					isLocalPathExisting = FileSystemHelper.IsPathExisting(adaptedPath);
				}
				else
				{
					isLocalPathExisting = false;
				}

				if (isLocalPathExisting)
				{
					// Checks the expanded path, so two differently written inputs that expand to
					// the same file are kept only once.
					if (!validPaths.Contains(adaptedPath))
						validPaths.Add(adaptedPath);
				}
				else
				{
					_messageHelper.WriteNonTerminatingError(
                  ExceptionHelper.NewInvalidArgument("Core_InstallVMHostPatch_ValidateLocalPath_NonExistingPath", "LocalPath", localPath));
				}
			}

			// When no file exists at all, the call throws instead of going on with an empty list.
			if (validPaths.Count > 0)
				_localPath = validPaths.ToArray();
			else
            throw ExceptionHelper.NewInvalidArgument("Core_InstallVMHostPatch_ValidateLocalPath_NoValidPathFound", "LocalPath");
		}
	}
}
