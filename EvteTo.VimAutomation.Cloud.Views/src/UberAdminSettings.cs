using System;
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class UberAdminSettings : Resource
    {
        internal UberAdminSettings(UberAdminSettingsType schemaObject, CloudClient client)
            :base((ResourceType)schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData,
            CloudClient client)
        {
            // The base fields are filled first and AfterUpdateFromServer runs last, so any hook it
            // triggers sees both the base data and the new DebugMode.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Validate type
            UberAdminSettingsType temp = (UberAdminSettingsType)schemaObjectData;
            // Populate the Xml schema attributes
            _debugMode = temp.DebugMode;
            // For Views which inherit from supported base types,
            // call down to AfterUpdateFromServer of the base type(s)
            AfterUpdateFromServer();
        }

        #region Constructors
        /// <summary>
        /// This constructor fills nothing from the server, so DebugMode stays false until
        /// UpdateViewData runs.
        /// </summary>
        public UberAdminSettings(string href, CloudClient client)
            : base(href, client)
        {
        }

        public UberAdminSettings()
            : base()
        {
        }
        #endregion Constructors

        private bool _debugMode;
        public bool DebugMode
        {
            get
            {
                return _debugMode;
            }
            set
            {
                _debugMode = value;
            }
        }

        #region Overridden methods

        /// <summary>
        /// The inherited method implemented by each View subclass.
        /// Answer the corresponding schema object
        /// </summary>
        ///
        /// <returns>
        /// The corresponding schema object
        /// </returns>
        ///
        /// <exception >No exceptions are expected.</exception>
        internal override object GetSchemaObject()
        {
            UberAdminSettingsType temp = new UberAdminSettingsType();
            temp.type = Type;
            temp.href = Href;

            temp.AnyAttr = (XmlAttribute[])AnyAttr;
            // A null array stays null in the schema object instead of becoming an empty one, and
            // each element converts itself through its own GetSchemaObject.
            if (VCloudExtension != null)
            {
                temp.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
                for (int i = 0; i < VCloudExtension.Length; i++)
                {
                    temp.VCloudExtension[i]
                        = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
                }
            }
            if (Link != null)
            {
                temp.Link = new LinkType[Link.Length];
                for (int i = 0; i < Link.Length; i++)
                {
                    temp.Link[i]
                        = (LinkType)Link[i].GetSchemaObject();
                }
            }

            // Populate the Xml schema attributes
            temp.DebugMode = DebugMode;

            return temp;
        }

        /// <summary>
        /// Override this method to update the contents of the View by calling
        /// the appropriate server methods.
        /// </summary>
        ///
        /// <remarks>
        /// The inherited method implemented by each View subclass.
        /// Retrieves the schema representation from the server
        /// and updates the View from it
        /// </remarks>
        public override void UpdateViewData()
        {
            UberAdminSettingsType uberAdminSettingsType;
            try
            {
                uberAdminSettingsType = Client.RestClient.GetForObject<UberAdminSettingsType>(GetHref());
            }
            catch (Exception e)
            {
                // Every failure from the REST call is rethrown through
                // ExceptionUtil.ConvertException, so callers never see the raw client exception.
                throw ExceptionUtil.ConvertException(e, Client);
            }
            // This is reached only after a successful GET, so a failed fetch leaves the current
            // values in place.
            PopulateFromSchemaObject(uberAdminSettingsType, Client);
        }

        /// <summary>
        /// Update the resource on the server using the current view object
        /// </summary>
        /// <returns>Updated view of the resource</returns>
        public UberAdminSettings UpdateServerData()
        {
            // BeforeUpdateServerData gets the schema object before it is wrapped, so any changes
            // it makes are part of the PUT body.
            UberAdminSettingsType uberAdminSettings = (UberAdminSettingsType)GetSchemaObject();

            // Call BeforeUpdateServerData
            BeforeUpdateServerData(uberAdminSettings);

            // Wrap schema type in HttpEntity
            HttpEntityRequestCallback requestEntity =
                new HttpEntityRequestCallback(uberAdminSettings, typeof(UberAdminSettingsType), Client.RestClient.MessageConverters);

            // specify the IResponseExtractor
            MessageConverterResponseExtractor<UberAdminSettingsType> updateResponseExtractor =
                new MessageConverterResponseExtractor<UberAdminSettingsType>(Client.RestClient.MessageConverters);

            // Update using the server client

            UberAdminSettingsType result;
            try
            {
                result = Client.RestClient.Execute<UberAdminSettingsType>(Href, HttpMethod.PUT, requestEntity, updateResponseExtractor);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            // Construct outer View class with the result.
            UberAdminSettings updateRet = new UberAdminSettings(result, Client);
            // The server's reply goes into a new view and this instance is not refreshed, so
            // callers must use the returned object to see values the server changed.
            return updateRet;
        }

        #endregion Overridden methods
    }
}
