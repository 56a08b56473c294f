using System;
using System.Linq;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Object used to set and retrieve the email settings for the organization.
    /// </summary>
    public class EmailSettings : Resource
    {
        private string _senderEmailAddress;
        private string _emailSubjectPrefix;
        private bool _alertEmailToAllAdmins;
        private string _alertEmailTo;
        private SmtpSettings _smtpSettings;

        //Schema Constructor
        internal EmailSettings(Schema.EmailSettingsType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // The cast throws InvalidCastException if a different schema type is passed, so
            // callers must pass EmailSettingsType.
            Schema.EmailSettingsType schemaObject = (Schema.EmailSettingsType)schemaObjectData;
            this._senderEmailAddress = schemaObject.SenderEmailAddress;
            this._emailSubjectPrefix = schemaObject.EmailSubjectPrefix;
            // This is a plain bool with no Specified flag, so a missing value reads as false.
            this._alertEmailToAllAdmins = schemaObject.AlertEmailToAllAdmins;
            this._alertEmailTo = schemaObject.AlertEmailTo;
            // The SMTP settings become a separate view object, which is sent back through its own
            // GetSchemaObject on update.
            this._smtpSettings = SchemaConvertable.ConvertFromSchemaObject<SmtpSettings>(schemaObject.SmtpSettings, client);
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Public Constructor with Href Href and Client .
        /// </summary>
        /// <param name="href">
        /// The location of the email settings being retrieved.  
        /// This is available via the <see cref="Href"/> Property. 
        /// </param>
        /// <param name="client">
        /// A valid CloudClient object.
        /// </param>
        /// <exception cref="ArgumentException">
        /// <param name="client"/> is null.<br/>
        /// <param name="href"/> is null.<br/>
        /// <param name="href"/> is String.Empty."<br/>
        /// <param name="href"/> is not a valid URI.<br/>
        /// Inner exception will be ArgumentException.
        /// </exception>
        public EmailSettings(string href, CloudClient client)
            : base(href, client)
        {
        }

        /// <summary>
        /// Public Constructor.
        /// </summary>
        public EmailSettings()
        {
        }

        /// <summary>
        /// <para type="description">
        /// The sender email address to be used for all alerts.
        /// If not specified, alerts will be sent from vcloud@[VCD_FQDN].
        /// </para>
        /// </summary>
        public string SenderEmailAddress
        {
            get { return _senderEmailAddress; }
            set { _senderEmailAddress = value; }
        }

        /// <summary>
        /// <para type="description">
        /// The email subject prefix that will be prepended to all alert email subjects.
        /// If not specified, "EvteTo vCloud Director Alert:" will be used.
        /// </para>
        /// </summary>
        public string EmailSubjectPrefix
        {
            get { return _emailSubjectPrefix; }
            set { _emailSubjectPrefix = value; }
        }

        /// <summary>
        /// <para type="description">
        /// True if email alerts should be sent to all System Administrators.
        /// </para>
        /// </summary>
        public bool AlertEmailToAllAdmins
        {
            get { return _alertEmailToAllAdmins; }
            set { _alertEmailToAllAdmins = value; }
        }

        /// <summary>
        /// <para type="description">
        /// A list of one or more email recipients that should receive all alerts.
        /// </para>
        /// </summary>
        public string AlertEmailTo
        {
            get { return _alertEmailTo; }
            set { _alertEmailTo = value; }
        }

        /// <summary>
        /// <para type="description">
        /// Container for SMTP settings describing the outbound email server to be used for alerts.
        /// </para>
        /// </summary>
        public SmtpSettings SmtpSettings
        {
            get { return _smtpSettings; }
            set { _smtpSettings = value; }
        }


        // Get a schemaObject representing this object.
        internal override object GetSchemaObject()
        {
            Schema.EmailSettingsType resultObject = new Schema.EmailSettingsType();
            // Type and Href are copied so that the PUT body names the same resource it is sent to.
            resultObject.type = this.Type;
            resultObject.href = this.Href;
            resultObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                resultObject.VCloudExtension = new Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    resultObject.VCloudExtension[i] = (Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }

            if (this.Link != null)
            {
                resultObject.Link = new Schema.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    resultObject.Link[i] = (Schema.LinkType)this.Link[i].GetSchemaObject();
                }
            }
            resultObject.SenderEmailAddress = this.SenderEmailAddress;
            resultObject.EmailSubjectPrefix = this.EmailSubjectPrefix;
            // Always written, so an update sends false unless the property was set to true.
            resultObject.AlertEmailToAllAdmins = this.AlertEmailToAllAdmins;
            resultObject.AlertEmailTo = this.AlertEmailTo;
            // Null SMTP settings leave the element out of the request rather than sending an empty
            // one.
            if (this.SmtpSettings != null)
            {
                resultObject.SmtpSettings = (Schema.SmtpSettingsType)this.SmtpSettings.GetSchemaObject();
            }
            return resultObject;

        }

        public override void UpdateViewData()
        {
            Schema.EmailSettingsType result;
            try
            {
                // Any failure from the REST call, transport or HTTP status, is turned into the
                // toolkit's own exception type before it reaches the caller.
                result = this.Client.RestClient.GetForObject<Schema.EmailSettingsType>(this.GetHref());
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            // Repopulating in place refreshes this instance; references held by callers see the
            // new values.
            PopulateFromSchemaObject(result, this.Client);
        }


        /// <summary>
        /// Update the email settings.  This method calls the server to process the update.  If validation passes
        /// this method returns a new EmailSettings object representing the current server side settings.
        /// If validation fails an exception will be thrown to the caller.
        /// </summary>
        /// <returns>
        /// A new EmailSettings object containing the updated settings.
        /// </returns>
        public EmailSettings UpdateServerData()
        {
            // The request body is built from the current property values, so local edits are what
            // get sent.
            Schema.EmailSettingsType resultObject = (Schema.EmailSettingsType)this.GetSchemaObject();
            // Called after the schema object is built and before the request, so the hook can
            // still change the body.
            this.BeforeUpdateServerData(resultObject);

            HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(resultObject,
                                                                                    typeof(Schema.EmailSettingsType),
                                                                                    Client.RestClient.MessageConverters);
            MessageConverterResponseExtractor<Schema.EmailSettingsType> responseExtractor = new MessageConverterResponseExtractor<Schema.EmailSettingsType>(Client.RestClient.MessageConverters);
            Schema.EmailSettingsType result;
            try
            {
                // The PUT goes to Href, so an instance made with the parameterless constructor has
                // no target until Href is set.
                result = Client.RestClient.Execute<Schema.EmailSettingsType>(Href, HttpMethod.PUT, requestCallback, responseExtractor);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }

            // The server's answer comes back as a new object; this instance keeps the values that
            // were sent.
            EmailSettings viewResult = new EmailSettings(result, Client);
            return viewResult;
        }
    }
}
