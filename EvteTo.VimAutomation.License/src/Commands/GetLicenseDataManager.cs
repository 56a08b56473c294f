using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.License.Resources;
using EvteTo.Vim;

namespace EvteTo.VimAutomation.License.Commands
{
   /// <summary>
   /// <para type="synopsis">Creates a new client-side proxy for the LicenseDataManager managed object.</para>
   /// <para type="description">The Get-LicenseDataManager cmdlet creates a new client proxy of the LicenseDataManager managed object.
   /// </para>
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "LicenseDataManager", ConfirmImpact = ConfirmImpact.None)]
   public class GetLicenseDataManager : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      private const int MAJOR_VERSION = 5;
      private const int MINOR_VERSION = 0;

      private EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] _server = null;

      /// <summary>
      /// <para type="description">Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is passed to 
      /// this parameter, the command runs on the default servers. For information about the default servers, see the description 
      /// of the DefaultServers (p. 33) parameter. In order to retrieve a set of ServiceInstance objects, you can use the 
      /// Connect-VIServer cmdlet.</para> 
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformation(new System.Type[]
        {
           typeof (EvteTo.VimAutomation.ViCore.Types.V1.VIServer)
        })]
      public EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] Server
      {
         get { return this._server; }
         set { this._server = value; }
      }

      #region Base Cmdlet Overrides

      public override System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.VIConnection>
        ConnectionListFromParameter
      {
         // With no Server value, the base class falls back to the default servers.
         get { return GetConnectionListFromParameter(Server); }
      }

      protected override Type[] AffectedObjectTypes
      {
         // Returning null means no object types are affected.
         get { return null; }
      }

      #endregion

      #region BaseCmdlet Abstract Method Implementation

      protected override List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop>
        DoWork(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client,
               System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Get the current VIAutomationClient and check for a valid connection and supported API version.
         try
         {
            // Check that we are connected to a VirtualCenter Server system. The LicenseManager is 
            // available in VirtualCenter only.
            TryValidateVCenterConnection(client);
            // Ensure we are talking to version 5.0 or higher.
            TryValidateApiVersion(MAJOR_VERSION, MINOR_VERSION, client);
         }
         catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException vimException)
         {
            // Validation failures are reported as non-terminating, so the pipeline goes on to the
            // next server and this one yields no tasks.
            _messageHelper.WriteNonTerminatingError(vimException);
            return new List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop>();
         }

         // Reuses the session of the server found by connection id, so the proxy acts under the
         // user's current login.
         EvteTo.VimAutomation.ViCore.Interop.V1.VIServerInterop viServer = EvteTo.VimAutomation.ViCore.Interop.V1.ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(client.ConnectionId);
         // Create a new VimConnectivityService instance with the needed connection information. This instance will be
         // the VimWebService that we use to create the client proxy to the LicenseDataManager managed object.
         EvteTo.VimAutomation.License.Service.VimConnectivityService vimConnectivityService =
           new EvteTo.VimAutomation.License.Service.VimConnectivityService(viServer.ServiceUri.ToString(),
                                                                           viServer.SessionId,
                                                                           client.ConnectionId);

         try
         {
            // Only this call reaches the server; the constructor above just stores the URL,
            // session id and connection id.
            EvteTo.VimAutomation.License.Types.LicenseDataManager clientProxy =
              EvteTo.VimAutomation.License.Types.LicenseDataManager.GetInstance(vimConnectivityService);
            WriteObject(clientProxy);
         }
         catch (EvteTo.Vim.VimException vimEx)
         {
            // Write an error if a VimException is returned.
            EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException psException =
              client.ErrorService.ConvertRawServerException("Client20_LicenseDataManager_GetInstance_Error", vimEx);
            MessageHelper.WriteNonTerminatingError(psException);
         }
         catch (Exception generalEx)
         {
            // In case of a failure to get an instance of the client proxy throw a general error.
            MessageHelper.WriteNonTerminatingError(generalEx, client.ConnectionId);
         }

         // Returns no tasks in every case; results reach the pipeline only through WriteObject.
         return new List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop>();
      }
      #endregion

      #region Validation Methods

      /// <summary>
      /// Tries to validate the API version of the VIAutomation client. In order to call the LicenseDataManager's methods, the 
      /// VirtualCenter version needs to be 5.0 or newer.
      /// </summary>
      /// <param name="major">The major version to validate as required.</param>
      /// <param name="minor">The minor version to validate as required.</param>
      /// <param name="client">The VIAutomation client.</param>
      private void TryValidateApiVersion(int major, int minor,
                                         EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client)
      {
         // Check the API version of the VIServer. Tell the user if checks fails.
         if (!client.ConnectivityService.IsApiVersionSupported(major, minor))
         {
            throw Utils.VimApiUtil.CreateClientSideException("Client20_GetLicenseDataManager_TryValidateApiVersion_OldVersion",
              EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.Fatal, client.ConnectionId, major, minor);
         }
      }

      /// <summary>
      /// Tries to validate if the VIAutomation client is connected to a VirtualCenter Server. Throws an exception if a direct connection to 
      /// ESX is present. The licensing APIs are available only for VirtualCenter.
      /// </summary>
      /// <param name="client">The VIAutomation client.</param>
      private void TryValidateVCenterConnection(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client)
      {
         // Check for ESX connection. Need to have VC connection to access the LicenseDataManager.
         try
         {
            // This check throws when the connection is not to ESX, so a normal return means a
            // direct ESX connection and falls through to the error below.
            client.ConnectivityService.TryValidateEsxConnection();
         }
         catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException)
         {
            // Not an ESX connection, so connected to a VirtualCenter Server.
            return;
         }

         // Connected directly to ESX, which is not supported.
         throw Utils.VimApiUtil.CreateClientSideException("Client20_GetLicenseDataManager_TryValidateVCenterConnection_NotConnectedToVC",
           EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.NotSupported,
           client.ConnectionId);
      }

      #endregion

   }
}
