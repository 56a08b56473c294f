/*
 * Holds system-wide settings as a resource view that can be read from and written back to the
 * server over REST. PopulateFromSchemaObject copies a GeneralSettingsType into the private fields.
 * GetSchemaObject builds a fresh GeneralSettingsType from the properties, including type, href,
 * links and extensions. UpdateViewData refreshes this instance in place with an HTTP GET, while
 * UpdateServerData sends the current properties with a PUT and returns a new GeneralSettings built
 * from the server's reply, leaving this instance unchanged. Every REST failure is passed through
 * ExceptionUtil.ConvertException, and the converted exception is thrown.
 */
using System;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views {
   /// <summary>
   /// The fields are filled only by PopulateFromSchemaObject or by the setters. The href
   /// constructor leaves them all at their defaults until UpdateViewData is called.
   /// </summary>
   public  class GeneralSettings : Resource {
      private int _absoluteSessionTimeoutMinutes;
      private int _activityLogDisplayDays;
      private int _activityLogKeepDays;
      private bool _allowOverlappingExtNets;
      private int _chargebackEventsKeepDays;
      private int _chargebackTablesCleanupJobTimeInSeconds;
      private string _consoleProxyExternalAddress;
      private int _hostCheckDelayInSeconds;
      private int _hostCheckTimeoutSeconds;
      /// <summary>
      /// Nullable because the schema pairs InstallationId with a Specified flag. Null means the
      /// server did not send one, and GetSchemaObject then marks it as not specified.
      /// </summary>
      private System.Nullable<int> _installationId;
      private int _ipReservationTimeoutSeconds;
      private SyslogServerSettings _syslogServerSettings;
      private bool _loginNameOnly;
      private bool _prePopDefaultName;
      private bool _quarantineEnabled;
      private int _quarantineResponseTimeoutSeconds;
      private string _restApiBaseUri;
      private int _sessionTimeoutMinutes;
      private bool _showStackTraces;
      /// <summary>
      /// Copied as is in both directions with no Specified flag, unlike InstallationId and
      /// VerifyVsmCertificates.
      /// </summary>
      private System.DateTime _syncStartDate;
      private long _syncIntervalInHours;
      private string _systemExternalAddress;
      private int _transferSessionTimeoutSeconds;
      private bool _verifyVcCertificates;
      /// <summary>
      /// The truststore password, contents and type are copied to and from the schema object like
      /// every other field, so they are part of the object that UpdateServerData sends.
      /// </summary>
      private string _vcTruststorePassword;
      private byte[] _vcTruststoreContents;
      private string _vcTruststoreType;
      private string _vmrcVersion;
      /// <summary>
      /// Null when the server sent no VerifyVsmCertificates value.
      /// </summary>
      private System.Nullable<bool> _verifyVsmCertificates;
      internal GeneralSettings(EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType schemaObject, CloudClient client)
            : base(schemaObject, client) {
         // Fills the fields from the given schema object right after the base constructor runs.
         PopulateFromSchemaObject(schemaObject, client);
      }
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType data = (EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType)schemaObjectData;
         this._absoluteSessionTimeoutMinutes = data.AbsoluteSessionTimeoutMinutes;
         this._activityLogDisplayDays = data.ActivityLogDisplayDays;
         this._activityLogKeepDays = data.ActivityLogKeepDays;
         this._allowOverlappingExtNets = data.AllowOverlappingExtNets;
         this._chargebackEventsKeepDays = data.ChargebackEventsKeepDays;
         this._chargebackTablesCleanupJobTimeInSeconds = data.ChargebackTablesCleanupJobTimeInSeconds;
         this._consoleProxyExternalAddress = data.ConsoleProxyExternalAddress;
         this._hostCheckDelayInSeconds = data.HostCheckDelayInSeconds;
         this._hostCheckTimeoutSeconds = data.HostCheckTimeoutSeconds;
         // InstallationId is copied only when it is specified. Otherwise the field keeps its
         // previous value, so a later UpdateViewData whose reply lacks the value does not clear an
         // id loaded earlier.
         if (data.InstallationIdSpecified) {
            this._installationId = new System.Nullable<int>(data.InstallationId);
         }
         this._ipReservationTimeoutSeconds = data.IpReservationTimeoutSeconds;
         // The syslog settings become their own view type with the same client, so GetSchemaObject
         // can turn them back through SyslogServerSettings.GetSchemaObject.
         this._syslogServerSettings = SchemaConvertable.ConvertFromSchemaObject<SyslogServerSettings>(data.SyslogServerSettings, client);
         this._loginNameOnly = data.LoginNameOnly;
         this._prePopDefaultName = data.PrePopDefaultName;
         this._quarantineEnabled = data.QuarantineEnabled;
         this._quarantineResponseTimeoutSeconds = data.QuarantineResponseTimeoutSeconds;
         this._restApiBaseUri = data.RestApiBaseUri;
         this._sessionTimeoutMinutes = data.SessionTimeoutMinutes;
         this._showStackTraces = data.ShowStackTraces;
         this._syncStartDate = data.SyncStartDate;
         this._syncIntervalInHours = data.SyncIntervalInHours;
         this._systemExternalAddress = data.SystemExternalAddress;
         this._transferSessionTimeoutSeconds = data.TransferSessionTimeoutSeconds;
         this._verifyVcCertificates = data.VerifyVcCertificates;
         this._vcTruststorePassword = data.VcTruststorePassword;
         this._vcTruststoreContents = data.VcTruststoreContents;
         this._vcTruststoreType = data.VcTruststoreType;
         this._vmrcVersion = data.VmrcVersion;
         if (data.VerifyVsmCertificatesSpecified) {
            this._verifyVsmCertificates = new System.Nullable<bool>(data.VerifyVsmCertificates);
         }
         // Called after all fields are assigned, so it sees the complete state.
         AfterUpdateFromServer();
      }
      /// <summary>
      /// Creates a view that knows only its href. The settings fields keep their defaults until
      /// UpdateViewData fetches them.
      /// </summary>
      public GeneralSettings(string href, CloudClient client)
            : base(href, client) {
      }
      /// <summary>
      /// Builds an empty settings object with every field at its default.
      /// </summary>
      public GeneralSettings() {
      }
      public int AbsoluteSessionTimeoutMinutes {
         get { return _absoluteSessionTimeoutMinutes; }
         set { this._absoluteSessionTimeoutMinutes = value; }
      }
      public int ActivityLogDisplayDays {
         get { return _activityLogDisplayDays; }
         set { this._activityLogDisplayDays = value; }
      }
      public int ActivityLogKeepDays {
         get { return _activityLogKeepDays; }
         set { this._activityLogKeepDays = value; }
      }
      public bool AllowOverlappingExtNets {
         get { return _allowOverlappingExtNets; }
         set { this._allowOverlappingExtNets = value; }
      }
      public int ChargebackEventsKeepDays {
         get { return _chargebackEventsKeepDays; }
         set { this._chargebackEventsKeepDays = value; }
      }
      public int ChargebackTablesCleanupJobTimeInSeconds {
         get { return _chargebackTablesCleanupJobTimeInSeconds; }
         set { this._chargebackTablesCleanupJobTimeInSeconds = value; }
      }
      public string ConsoleProxyExternalAddress {
         get { return _consoleProxyExternalAddress; }
         set { this._consoleProxyExternalAddress = value; }
      }
      public int HostCheckDelayInSeconds {
         get { return _hostCheckDelayInSeconds; }
         set { this._hostCheckDelayInSeconds = value; }
      }
      public int HostCheckTimeoutSeconds {
         get { return _hostCheckTimeoutSeconds; }
         set { this._hostCheckTimeoutSeconds = value; }
      }
      public System.Nullable<int> InstallationId {
         get { return _installationId; }
         set { this._installationId = value; }
      }
      public int IpReservationTimeoutSeconds {
         get { return _ipReservationTimeoutSeconds; }
         set { this._ipReservationTimeoutSeconds = value; }
      }
      public SyslogServerSettings SyslogServerSettings {
         get { return _syslogServerSettings; }
         set { this._syslogServerSettings = value; }
      }
      public bool LoginNameOnly {
         get { return _loginNameOnly; }
         set { this._loginNameOnly = value; }
      }
      public bool PrePopDefaultName {
         get { return _prePopDefaultName; }
         set { this._prePopDefaultName = value; }
      }
      public bool QuarantineEnabled {
         get { return _quarantineEnabled; }
         set { this._quarantineEnabled = value; }
      }
      public int QuarantineResponseTimeoutSeconds {
         get { return _quarantineResponseTimeoutSeconds; }
         set { this._quarantineResponseTimeoutSeconds = value; }
      }
      public string RestApiBaseUri {
         get { return _restApiBaseUri; }
         set { this._restApiBaseUri = value; }
      }
      public int SessionTimeoutMinutes {
         get { return _sessionTimeoutMinutes; }
         set { this._sessionTimeoutMinutes = value; }
      }
      public bool ShowStackTraces {
         get { return _showStackTraces; }
         set { this._showStackTraces = value; }
      }
      public System.DateTime SyncStartDate {
         get { return _syncStartDate; }
         set { this._syncStartDate = value; }
      }
      public long SyncIntervalInHours {
         get { return _syncIntervalInHours; }
         set { this._syncIntervalInHours = value; }
      }
      public string SystemExternalAddress {
         get { return _systemExternalAddress; }
         set { this._systemExternalAddress = value; }
      }
      public int TransferSessionTimeoutSeconds {
         get { return _transferSessionTimeoutSeconds; }
         set { this._transferSessionTimeoutSeconds = value; }
      }
      public bool VerifyVcCertificates {
         get { return _verifyVcCertificates; }
         set { this._verifyVcCertificates = value; }
      }
      public string VcTruststorePassword {
         get { return _vcTruststorePassword; }
         set { this._vcTruststorePassword = value; }
      }
      public byte[] VcTruststoreContents {
         get { return _vcTruststoreContents; }
         set { this._vcTruststoreContents = value; }
      }
      public string VcTruststoreType {
         get { return _vcTruststoreType; }
         set { this._vcTruststoreType = value; }
      }
      public string VmrcVersion {
         get { return _vmrcVersion; }
         set { this._vmrcVersion = value; }
      }
      public System.Nullable<bool> VerifyVsmCertificates {
         get { return _verifyVsmCertificates; }
         set { this._verifyVsmCertificates = value; }
      }
      internal override object GetSchemaObject() {
         EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType obj = new EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType();
         // Type and href are copied so the schema object keeps the resource identity. The Link and
         // VCloudExtension arrays are rebuilt element by element through each item's
         // GetSchemaObject.
         obj.type=Type;
         obj.href=Href;
         obj.AnyAttr=(XmlAttribute[])AnyAttr;
         if (VCloudExtension != null) {
            obj.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[VCloudExtension.Length];
            for (int i=0; i < VCloudExtension.Length; i++) {
               obj.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
            }
         }
         // A null Link array leaves obj.Link unset, while an empty one gives an empty schema
         // array.
         if (Link != null) {
            obj.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[Link.Length];
            for (int i =0; i < Link.Length; i++) {
               obj.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)Link[i].GetSchemaObject();
            }
         }
         obj.AbsoluteSessionTimeoutMinutes=AbsoluteSessionTimeoutMinutes;
         obj.ActivityLogDisplayDays=ActivityLogDisplayDays;
         obj.ActivityLogKeepDays=ActivityLogKeepDays;
         obj.AllowOverlappingExtNets=AllowOverlappingExtNets;
         obj.ChargebackEventsKeepDays=ChargebackEventsKeepDays;
         obj.ChargebackTablesCleanupJobTimeInSeconds=ChargebackTablesCleanupJobTimeInSeconds;
         obj.ConsoleProxyExternalAddress=ConsoleProxyExternalAddress;
         obj.HostCheckDelayInSeconds=HostCheckDelayInSeconds;
         obj.HostCheckTimeoutSeconds=HostCheckTimeoutSeconds;
        // Example: InstallationId = 5 sets InstallationId to 5 and InstallationIdSpecified to
        // true. Null sets InstallationIdSpecified to false and leaves the number at its default.
        if (this.InstallationId != null) {
            obj.InstallationId = this.InstallationId.Value;
            obj.InstallationIdSpecified = true;
         }
         else {
            obj.InstallationIdSpecified = false;
        }
         obj.IpReservationTimeoutSeconds=IpReservationTimeoutSeconds;
         // Nested syslog settings are included only when present. Otherwise
         // obj.SyslogServerSettings stays at the default of the new schema object.
         if (SyslogServerSettings != null) {
            obj.SyslogServerSettings = (EvteTo.VimAutomation.Cloud.Schema.SyslogServerSettingsType)SyslogServerSettings.GetSchemaObject();
         }
         obj.LoginNameOnly=LoginNameOnly;
         obj.PrePopDefaultName=PrePopDefaultName;
         obj.QuarantineEnabled=QuarantineEnabled;
         obj.QuarantineResponseTimeoutSeconds=QuarantineResponseTimeoutSeconds;
         obj.RestApiBaseUri=RestApiBaseUri;
         obj.SessionTimeoutMinutes=SessionTimeoutMinutes;
         obj.ShowStackTraces=ShowStackTraces;
         obj.SyncStartDate=SyncStartDate;
         obj.SyncIntervalInHours=SyncIntervalInHours;
         obj.SystemExternalAddress=SystemExternalAddress;
         obj.TransferSessionTimeoutSeconds=TransferSessionTimeoutSeconds;
         obj.VerifyVcCertificates=VerifyVcCertificates;
         obj.VcTruststorePassword=VcTruststorePassword;
         obj.VcTruststoreContents=VcTruststoreContents;
         obj.VcTruststoreType=VcTruststoreType;
         obj.VmrcVersion=VmrcVersion;
        if (this.VerifyVsmCertificates != null) {
            obj.VerifyVsmCertificates = this.VerifyVsmCertificates.Value;
            obj.VerifyVsmCertificatesSpecified = true;
         }
         else {
            obj.VerifyVsmCertificatesSpecified = false;
        }
    return obj;
}
      /// <summary>
      /// Fetches the current settings with a GET at GetHref() and repopulates this same instance,
      /// so existing references to it see the new values.
      /// </summary>
      public override void UpdateViewData() {
      EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType data;
      try {
         data = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType>(GetHref());
      }
      catch (Exception ex) {
         // Any exception from the REST call is replaced by the one ConvertException returns for
         // this client. In that case PopulateFromSchemaObject is not reached, and the fields stay
         // as they were.
         throw ExceptionUtil.ConvertException(ex, Client);
      }
      PopulateFromSchemaObject(data, Client);
   }
      /// <summary>
      /// Writes the current property values to the server and returns the server's version as a new
      /// object. This instance is not repopulated, so only the returned object reflects the
      /// server's reply.
      /// </summary>
      public GeneralSettings UpdateServerData() {
      EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType updatedObj = (EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType)GetSchemaObject();

      // The hook runs on the outgoing schema object before the request callback is built and
      // before the PUT is executed.
      BeforeUpdateServerData(updatedObj);
      // The request callback writes updatedObj as the body using the client's message converters.
      // The extractor reads the reply back into a GeneralSettingsType with the same converters.
      HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(updatedObj, typeof(EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType), Client.RestClient.MessageConverters);
      MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType> responseExtractor = new MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType>(Client.RestClient.MessageConverters);
      EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType newObj;
      try {
         // The PUT goes to Href, while UpdateViewData reads from GetHref().
         newObj = Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType>(Href, HttpMethod.PUT, requestCallback, responseExtractor);
      }
      catch (Exception ex) {
         throw ExceptionUtil.ConvertException(ex, Client);
      }

      // The reply is wrapped through the internal constructor, which populates the new view from
      // it.
      return new GeneralSettings(newObj, Client);
   }
   }
}
