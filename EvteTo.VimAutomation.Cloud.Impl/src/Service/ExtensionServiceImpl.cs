/*
 * Resolves vCenter servers registered with the cloud. Looked up by href, a server becomes a
 * CIVirtualCenterServerImpl that combines its view with version, status and busy fields from a
 * query record. Looked up from a vSphere object, the server's view is found by matching the
 * instance UUID of the object's own connection. A static helper extracts the MoRef value from an
 * object id.
 */
using EvteTo.VimAutomation.Cloud.Impl;
using EvteTo.VimAutomation.Cloud.Impl.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    /// <summary>
    /// This class contains methods extensions.
    /// It allows user manage a Virtual Infrastructure Server.
    /// </summary>
#pragma warning disable 1591
    internal class ExtensionServiceImpl : BaseServiceImpl, ExtensionService
    {
        #region Constants

        /// <summary>
        /// Query field used to build the filter "uuid==&lt;UUID&gt;" when matching a vSphere
        /// connection to a registered server.
        /// </summary>
        private const string UuidFieldName = "uuid";

        #endregion

        #region Constructors

        public ExtensionServiceImpl(CIClientImpl client)
            : base(client)
        {
        }

        #endregion

        #region Public methods

        

        public CIVirtualCenterServerImpl GetVirtualCenterServer(string href)
        {
            // The server view is fetched by href first; its id and name then locate the matching
            // query record.
            VimServer vimServer = Client.ConnectivityService.ViewClient.GetView<VimServer>(href);

            QueryResultVirtualCenterRecord vimServerRecord = Client.QueryService.GetHrefRecordByView<QueryResultVirtualCenterRecord>(vimServer.Id, vimServer.Name,
                                                                                                                CIVirtualCenterServerImpl.ApiTypeInfo.IdTypeName);

            string version = null;
            string status = null;
            bool? isBusy = null;

            // With no matching record, version and status stay null, and busy becomes false in the
            // constructor call below.
            if (vimServerRecord != null)
            {
                version = vimServerRecord.VcVersion;
                status = vimServerRecord.Status;
                isBusy = vimServerRecord.IsBusy;
            }

            CIVirtualCenterServerImpl ciVimServer = new CIVirtualCenterServerImpl(vimServer.Id, vimServer.Name, vimServer.Description,                                                                                            vimServer.Username, vimServer.Url, vimServer.IsEnabled, version, status,
                                        vimServer.ShieldManagerHost, isBusy ?? false, vimServer.Uuid, vimServer.Href, 
                                        vimServer.Type,Client, vimServer);
            return ciVimServer;
        }

        public VimServer GetVimServerByVIObjectInterop(VIObjectInterop viObject)
        {
            // The filter uses the uppercase form of the connection's instance UUID.
            string vcUuid = viObject.Client.ConnectivityService.InstanceUuid.ToUpper();

            var vimServerRecord = Client.QueryService.GetHrefRecords<QueryResultVirtualCenterRecord>(
                string.Format("{0}=={1}", UuidFieldName, vcUuid)).GetEnumerator();
            QueryResultVirtualCenterRecord recordVimServer = null;
            // Only the first matching record is used; when there is none, the not-found exception
            // is built with the UUID and the connection id.
            if (vimServerRecord.MoveNext())
                recordVimServer = vimServerRecord.Current;

            if (recordVimServer == null)
            {
                throw new CIVSphereServerNotFoundException(vcUuid, "Cloud_VAppTemplateServiceImpl_ImportVmAsVAppTemplate"
                                         , Client.ConnectionId);
            }

            // The query record supplies only the href; the full server view is then fetched
            // through it.
            VimServer vimServer = Client.ConnectivityService.ViewClient.GetView<VimServer>(recordVimServer.Href);
            return vimServer;
        }

     
        #endregion

        #region private methods

        /// <summary>
        /// Retrieves the MoRef value from the id of the given object.
        /// </summary>
        /// <returns>MoRef id</returns>
        public static string GetMoRef(VIObjectInterop viObject)
        {
            string type;
            string moRefId;
            // The id is split into a type and a value; only the value is returned and the type is
            // discarded.
            EvteTo.VimAutomation.Sdk.Util10.MoHelper.GetTypeAndValueById(viObject.Id, out type, out moRefId);
            return moRefId;
        }

  
        #endregion
    }
#pragma warning restore 1591
}
