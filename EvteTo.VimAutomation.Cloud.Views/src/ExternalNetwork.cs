using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    ///  Container for a network backed by a vSphere Portgroup.
    /// </summary>
    public class ExternalNetwork : Network
    {
        private string _providerInfo;

        internal ExternalNetwork(Schema.ExternalNetworkType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // The base constructor has already filled the network fields; only the provider
            // information is added here.
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            Schema.ExternalNetworkType schemaObject = (Schema.ExternalNetworkType)schemaObjectData;
            this._providerInfo = schemaObject.ProviderInfo;
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Constructor that takes the href.
        /// </summary>
        /// <param name="href">Href of the resource.</param>
        /// <param name="client">A valid CloudClient object. </param>
        /// <exception cref="System.ArgumentException">
        /// Thrown when the href is not a valid Href. <br/>
        /// Thrown when the client is null.
        /// </exception>
        public ExternalNetwork(string href, CloudClient client)
            : base(href, client)
        {
        }

        /// <summary>
        /// Public parameterless constructor.
        /// </summary>
        public ExternalNetwork()
        {
        }

        /// <summary>
        /// <para type="description">
        ///  For an external network this specifies the network provider definition.
        /// </para>
        /// </summary>
        public string ProviderInfo
        {
            get { return _providerInfo; }
            set { _providerInfo = value; }
        }


        // Get a schemaObject representing this object.
        internal override object GetSchemaObject()
        {
            Schema.ExternalNetworkType resultObject = new Schema.ExternalNetworkType();
            // Every inherited member is copied here by hand, so a member added to the base class
            // must be added here as well.
            resultObject.id = this.Id;
            resultObject.name = this.Name;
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
            resultObject.Description = this.Description;
            if (this.Tasks != null)
            {
                resultObject.Tasks = (Schema.TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            // Null configuration or tasks are left out of the schema object rather than sent
            // empty.
            if (this.Configuration != null)
            {
                resultObject.Configuration = (Schema.NetworkConfigurationType)this.Configuration.GetSchemaObject();
            }
            resultObject.ProviderInfo = this.ProviderInfo;
            return resultObject;

        }
    }
}
