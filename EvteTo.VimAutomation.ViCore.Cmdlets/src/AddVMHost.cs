using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using EvteTo.Security.CredentialStore;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using CommonUtil = EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Adds the VMHost to the vCenter server.</para>
   /// <para type="description">The Add-VMHost cmdlet adds the provided VMHost to the vCenter server.</para>
   /// <para type="link">(VM help topic)</para>
   /// <para type="link">SelectObject</para>
   /// <para type="link">Remove-VMHost</para>
   /// <para type="link">Get-VMHost</para>
   /// <para type="link">Set-VMHost</para>
   /// <para type="link">Get-Stat</para>
   /// <para type="link">Connect-VIServer</para>
   /// <para type="link">Disconnect-VIServer</para>
   /// <para type="link">(VM help topic)</para>
   /// <para type="link">SelectObject</para>
   /// <para type="link">Remove-VMHost</para>
   /// <para type="link">Set-VMHost</para>
   /// <example>
   ///   <code>PS C:\> Add-VMHost -Name 'HostName' -Location $location -User 'root' -Password 'password' -force</code>
   ///   <para>Synopsis:</para>
   ///   <para>Adds a new host, HostName, to the Vcenter Server's inventory.</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> $credentials = Get-Credentials</code>
   ///   <code>PS C:\> Add-VMHost -Name 'HostName' -Location $location -Credential $credentials -force</code>
   ///   <para>Synopsis:</para>
   ///   <para>Adds a new host, HostName, to the Vcenter Server's inventory.</para>
   /// </example>
   /// </summary>
   [Cmdlet(VerbsCommon.Add, "VMHost", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class AddVMHost : BaseCmdlet
   {
      #region Cmdlet Parameters

      /// <summary>
      /// <para type="description">The HostName to add.</para>
      /// </summary>
      [Parameter(Mandatory = true, Position = 0)]
      [ValidateNotNullOrEmpty]
      public string Name { get; set; }

      /// <summary>
      /// <para type="description">TCP port to connect to on target host on port 80 or 443.</para>
      /// </summary>
      [Parameter]
      [ValidateRange(1, 65535)]
      public int Port
      {
         // Setting Port also records that it was given, so the server is sent null and picks its
         // own default when the caller leaves it out.
         get { return _port; }
         set
         {
            _port = value;
            _portSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">Container where the host will be added to.</para>
      /// </summary>
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory = true)]
      [Parameter(Position = 1, ValueFromPipeline = true)]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformation(typeof(Datacenter), typeof(Folder), typeof(Cluster), typeof(ResourcePool), Critical = true)]
      [ProviderContext(SearchUp = false)]
      public VIContainer Location
      {
         get { return _location; }
         set { _location = value; }
      }

      /// <summary>
      /// <para type="description">Credential for target host.</para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public PSCredential Credential
      {
         get { return _credential; }
         set { _credential = value; }
      }

      /// <summary>
      /// <para type="description">Username for target host.</para>
      /// </summary>
      [Parameter]
      [Alias("Username")]
      [ValidateNotNullOrEmpty]
      public string User
      {
         get { return _userName; }
         set { _userName = value; }
      }

      /// <summary>
      /// <para type="description">Password for target host.</para>
      /// </summary>
      [Parameter]
      public string Password
      {
         get { return _password; }
         set { _password = value; }
      }

      /// <summary>
      /// <para type="description">Forces the operation without confirmation from user.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter Force
      {
         get { return _force; }
         set { _force = value; }
      }

      /// <summary>
      /// Contains list of objects that might be affected by the execution of the cmdlet.
      /// This is used in -WhatIf, -Confirm and -Debug mode.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// <para type="description">-RunAsync executes the given cmdlet in Async mode without waiting for any results.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the vCenter Server systems on which you want to run the cmdlet.</para>
      /// </summary>
      /// <remarks>.
      /// If the value of this parameter is null, the cmdlet runs on the default servers. 
      /// If Default Servers aren't found, you must first use the Connect-VIServer
      ///            cmdlet. For more information about default servers run Get-Help
      ///      about_Default_Servers.
      /// </remarks>
      [Parameter]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      #region DoMoParameterProcessing

      /// <summary>
      /// Constructor
      /// </summary>
      public AddVMHost()
      {
         // Port is kept out of the parameter backup, so its specified flag is not copied back from
         // a stored value.
         _parameterBackupHelper.SetPropertySkipList("Port");
      }

      #endregion

      #region Base Cmdlet Override

      /// <summary>
      /// <p>Determines whether the Cmdlet instance will be executed in asynchronous mode.
      /// Whenever a cmdlet is run in asynchronous mode it returns the base task object
      /// instead of waiting for the operation results.</p>
      /// <p>Implementing this property allows asynchronous implementations to invoke and
      /// return without completing any processing on the main thread or returning a value.
      /// </summary>
      /// <value>Returns true if the cmdlet instance will be executed in asynchronous mode.</value>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      /// <summary>
      /// <p>Gets a MoRef objects that is passed to the corresponding cmdlet as a
      /// parameter.</p>
      /// <p>Each derived cmdlet must implement this method and for each MoRef
      /// class parameter to set the parameterName which later will be used in error
      /// messages.</p>
      /// <p>The value of the out parameter - isServerParameterObnOnly if set to true
      /// means that the DoWork method must be called for every server once.</p>
      ///
      /// </summary>
      protected override void GetMoListFromCmdletParameter(
         out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // Only the Location container is checked against servers, so the work runs once per
         // server owning that location.
         moList = new Sdk.Interop.V1.VIObjectCoreInterop[] { MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(Location) };
         parameterName = "Location";
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// <p>Gets the list of connection service instances from the cmdlets parameters.</p>
      /// </summary>
      public override List<Sdk.Types.V1.VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }

      /// <summary>
      /// Customized parameter validation code. In order to use this method one
      /// must set ParameterSetName property to its cmdlet. This can be accomplished by using
      /// the SetParameterSetAttribute.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         if (_location != null)
         {
            SharedParameterHelper.TryValidateVmHostParentContainer(MoHelper.ConvertToVersion<ViCore.Interop.V1.Inventory.VIContainerInterop>(_location));
         }

         if (_credential != null)
         {
            // A credential object cannot be combined with a user name or password; mixing them
            // ends the run with a terminating error.
            if (_userName != null || _password != null)
            {
               throw ExceptionHelper.MakeDistributedTerminatingError(
                  ExceptionHelper.CreateClientSideException("Core_AddVMHost_TryValidateParameterList_TooManyCredentials",
                     Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                     null,
                     null,
                     typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                     ResourceHelper.ResourceService,
                     null));
            }
         }

         return true;
      }

      #endregion

      #region Implementation

      /// <summary>
      /// Implements the core business logic of the cmdlet. This method is run once for every
      /// client the cmdlet is connected to.
      /// </summary>
      /// <returns>A list of tasks that have been started by the cmdlet.</returns>
      protected override List<TaskInterop> DoWork(ViCore.Interop.V1.VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         List<TaskInterop> tasks = new List<TaskInterop>();
         // With neither credential nor user given, the credential store is tried first by host
         // name, and the user is prompted only if that fails.
         if (Credential == null && User == null)
         {
            ICredentialStore credStore = null;
            try
            {
               credStore = CredentialStoreFactory.CreateCredentialStore();
               List<string> foundUsers = new List<string>(credStore.GetUsernames(Name));
               // The stored entry is used only when the host has exactly one stored user name;
               // none or several fall through to the prompt.
               if (foundUsers.Count == 1)
               {
                  char[] foundPassword = credStore.GetPassword(Name, foundUsers[0]);
                  if (foundPassword != null)
                  {
                     // if we found a host entry in the credential store - use that to Add the Vmhost
                     var result = client.ComputeResourceService.AddVmHost((VIContainerInterop)moList[0], Name, _portSpecified ? (int?)Port : null, foundUsers[0], new string(foundPassword), Force, this.ShouldRunAsync);
                     tasks.Add(result);
                     return tasks;
                  }
               }
            }
            catch
            {
               // No credential found in the credential store. Prompt the user for credentials.
            }
            finally
            {
               if (credStore != null)
               {
                  // Closed on every path, including the early return above.
                  credStore.Close();
               }
            }

            // No credentials found in the credential store. Prompt the user.
            Credential = Host.UI.PromptForCredential(ResourceHelper.ResourceService.GetString("Core_AddVMHost_DoWork_LoginInfo")
               , ResourceHelper.ResourceService.GetString("Core_AddVMHost_DoWork_EnterCredentials")
               , null
               , "");
         }

         // Here a user name was given without a credential object; a missing password is looked up
         // in the store for that host and user.
         if (Credential == null)
         {
            if (Password == null)
            {
               Password = CommonUtil.GetPasswordFromCredentialStore(Name, User);
            }
            SecureString secure = new SecureString();
            // Uses the field that the Password setter writes, so a value loaded from the store
            // just above is included.
            foreach (char c in _password)
            {
               secure.AppendChar(c);
            }
            Credential = new PSCredential(User, secure);
         }

         string actionMessage = string.Format(ResourceHelper.ResourceService.GetString("Core_AddVMHost_DoWork_ActionMessage"),
            Name,
            Location.Name);

         bool shouldProcessResult = ShouldProcess(
                     actionMessage,
                     GetSpecifiedParameters(),
                     actionMessage);

         if (shouldProcessResult)
         {
            string userName;
            string password;
            if (Credential != null)
            {
               // Leading backslashes are removed, so a credential entered as "\\root" becomes
               // "root".
               userName = Credential.UserName.TrimStart('\\');
               // A credential with no password is sent as an empty string.
               if (Credential.Password == null)
               {
                  password = string.Empty;
               }
               else
               {
                  IntPtr bstr = Marshal.SecureStringToBSTR(Credential.Password);
                  password = Marshal.PtrToStringBSTR(bstr);
               }
            }
            else
            {
               userName = User;
               password = Password;
            }

            try
            {
               // The port is passed only if given; otherwise null lets the server choose.
               var task = client.ComputeResourceService.AddVmHost((VIContainerInterop)moList[0], Name, _portSpecified ? (int?)Port : null, userName, password, Force, this.ShouldRunAsync);
               if (task != null)
               {
                  tasks.Add(task);
               }
            }
            catch (Sdk.Types.V1.ErrorHandling.VimException.VimException e)
            {
               // An invalid login ends the whole run, since the same credential would fail
               // everywhere; other errors are reported and the run goes on.
               if (e is InvalidLogin)
               {
                  Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.SetDistributedTerminatingError(e, true);
                  throw;
               }
               else
               {
                  _messageHelper.WriteNonTerminatingError(e);
               }
            }
         }

         return tasks;
      }

      /// <summary>
      /// Get all object parameters that are used for error messages
      /// </summary>
      /// <returns>Text describing the specified parameters.</returns>
      private string GetSpecifiedParameters()
      {
         StringBuilder parameters = new StringBuilder();
         parameters.AppendFormat("{0}: {1}", "Name", Name);
         parameters.AppendFormat("{0}: {1}", "Location", Location);
         // Prints an empty value when Port was not given, rather than the unset default of zero.
         parameters.AppendFormat("{0}: {1}", "Port", _portSpecified ? (int?)Port : null);
         return parameters.ToString();
      }

      #endregion

      #region Private Members

      private PSCredential _credential;
      private string _password;
      private int _port;
      private bool _portSpecified;
      private bool _runAsync;
      private string _userName;
      private bool _force;
      private VIServer[] _server;
      /// <summary>
      /// Starts at the default container value so a missing Location can be filled from the
      /// provider context.
      /// </summary>
      private VIContainer _location = DefaultContainerValue.Instance;

      #endregion
   }
}
