/*
 * Represents a server entity that holds a username, a password and a URL, and converts it between
 * the schema ServerType and this view. PopulateFromSchemaObject copies the three strings after the
 * base entity fields are filled. GetSchemaObject rebuilds a ServerType from scratch with the same
 * three values.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.Cloud.Types.V1;
using Originals = EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class Server : Entity
    {
        private string _username;
        private string _password;
        private string _url;

        internal Server(Originals.ServerType schemaObject, CloudClient client)
            : base((Originals.EntityType)schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            Originals.ServerType schemaObject = (Originals.ServerType)schemaObjectData;
            // The three strings are copied as they arrive, null included; since they are reference
            // types there is no Specified flag to test.
            this._username = schemaObject.Username;
            this._password = schemaObject.Password;
            this._url = schemaObject.Url;
            this.AfterUpdateFromServer();
        }

        public Server(string href, CloudClient client)
            : base(href, client)
        { }

        public Server()
        { }

        public string Username
        {
            get
            {
                return this._username;
            }
            set
            {
                this._username = value;
            }
        }

        /// <summary>
        /// The password is held as an ordinary string and, like the other two values, is written
        /// back unchanged by GetSchemaObject.
        /// </summary>
        public string Password
        {
            get
            {
                return this._password;
            }
            set
            {
                this._password = value;
            }
        }

        public string Url
        {
            get
            {
                return this._url;
            }
            set
            {
                this._url = value;
            }
        }

        /// <summary>
        /// Builds the ServerType field by field rather than through the base class; there is no
        /// status or file list here, and a null username, password or URL is passed through as
        /// null.
        /// </summary>
        internal override object GetSchemaObject()
        {
            Originals.ServerType schemaObject = new Originals.ServerType();
            schemaObject.id = this.Id;
            schemaObject.name = this.Name;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = this.AnyAttr;

            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new Originals.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (Originals.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }

            if (this.Link != null)
            {
                schemaObject.Link = new Originals.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    schemaObject.Link[i] = (Originals.LinkType)this.Link[i].GetSchemaObject();
                }
            }
            schemaObject.Description = this.Description;
            if (this.Tasks != null)
            {
                schemaObject.Tasks = (Originals.TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            schemaObject.Username = this.Username;
            schemaObject.Password = this.Password;
            schemaObject.Url = this.Url;
            return schemaObject;
        }
    }
}
