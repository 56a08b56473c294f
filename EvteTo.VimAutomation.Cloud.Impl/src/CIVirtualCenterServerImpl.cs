/*
 * Represents a vCenter server registered with vCloud Director: its URL, user name, version,
 * status, vShield Manager host, busy flag and UUID. An instance is built either with all values or
 * with only id, name and Href. Every getter calls Initialize. For an uninitialized instance, the
 * first call fetches the server by Href through the extension service and copies the fetched
 * instance's fields into this one. Later calls return at once because IsInitialized is then true.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using Spring.Rest;
using EvteTo.VimAutomation.Cloud.Impl.V1.Service;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   /// <summary>
   /// Provides access to the VCloud Director VirtualCenter server credentials, current status, and path in
   /// various default formats.
   /// </summary>
   internal class CIVirtualCenterServerImpl : CIObjectImpl, CIVirtualCenterServerInterop
   {
      private static readonly ApiTypeInfo _apiTypeInfo;

      private string _username;
      private string _url;
      private bool _enabled;
      private string _version;
      private string _status;
      private string _vShieldManagerHost;
      private bool _busy;
      private string _uuid;

      /// <summary>
      /// Raw VimServer view, exposed untyped through ExtensionData.
      /// </summary>
      private VimServer _extensionData;

      #region Static Members
      [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Same reason as the one described for CIBookmark class.")]
      static CIVirtualCenterServerImpl()
      {
         _apiTypeInfo = new ApiTypeInfo(typeof(CIVirtualCenterServerImpl), "urn:vcloud:vimserver");
      }

      internal static ApiTypeInfo ApiTypeInfo
      {
         [DebuggerStepThrough]
         get { return _apiTypeInfo; }
      }
      #endregion

      public CIVirtualCenterServerImpl(string id, string name, string description, string username, string url, bool enabled, string version, string status, string vShieldManagerHost,  bool busy, string uuid, string href, string type, CIClient client, VimServer extensionData)
         : base(id, name, description, "CIVirtualCenterServer", href, type, client)
      {
         _username = username;
         _extensionData = extensionData;
         _uuid = uuid;
         _busy = busy;
         _vShieldManagerHost = vShieldManagerHost;
         _status = status;
         _version = version;
         _enabled = enabled;
         _url = url;
      }

      /// <summary>
      /// Lightweight form: IsInitialized is cleared so that the first getter loads the remaining
      /// fields.
      /// </summary>
      public CIVirtualCenterServerImpl(string id, string name, string href, string type, CIClient client)
         : base(id, name, null, "CIVirtualCenterServer", href, type, client)
      {
         IsInitialized = false;
      }

      protected override void Initialize()
      {
         if (IsInitialized == true)
            return;
         // The fetch is keyed by Href, which the lightweight constructor always receives.
         var value = CIClient.ExtensionService.GetVirtualCenterServer(Href);
         // The flag is set only after both copies, so an exception from the fetch or the copy
         // leaves IsInitialized false and the next getter tries again.
         Initialize(value);
         IsInitialized = true;
      }

      protected void Initialize(CIVirtualCenterServerImpl value)
      {
         base.Initialize(value);

         CopyData(value);
      }

      /// <summary>
      /// Copies every server-specific field; base fields are handled by base.Initialize just before
      /// this.
      /// </summary>
      private void CopyData(CIVirtualCenterServerImpl value)
      {
         _username = value._username;
         _extensionData = value._extensionData;
         _uuid = value._uuid;
         _busy = value._busy;
         _vShieldManagerHost = value._vShieldManagerHost;
         _status = value._status;
         _version = value._version;
         _enabled = value._enabled;
         _url = value._url;
      }

      public object ExtensionData
      {
         get
         {
            // Each getter goes through Initialize; after the first successful load, this costs
            // only the flag check.
            this.Initialize();
            return ((object)this._extensionData);
         } //end get
      }

      public string Url
      {
         get
         {
            this.Initialize();
            return _url;
         } //end get
      }

      public string Username
      {
         get
         {
            this.Initialize();
            return _username;
         } //end get
      }

      public bool Enabled
      {
         get
         {
            this.Initialize();
            return _enabled;
         } //end get
      }

      public string Version
      {
         get
         {
            this.Initialize();
            return _version;
         } //end get
      }

      public string Status
      {
         get
         {
            this.Initialize();
            return _status;
         } //end get
      }

      public string VShieldManagerHost
      {
         get
         {
            this.Initialize();
            return _vShieldManagerHost;
         } //end get
      }

      public bool Busy
      {
         get
         {
            this.Initialize();
            return _busy;
         } //end get
      }

      public string Uuid
      {
         get
         {
            this.Initialize();
            return _uuid;
         } //end get
      } //end property Uuid
   }
}
