/*
 * Represents the owner of a resource as a view holding a reference to the owning user.
 * PopulateFromSchemaObject lets the Resource base fill the inherited fields and converts User to a
 * Reference. GetSchemaObject rebuilds an OwnerType from type, href, AnyAttr, extensions, links and
 * User. UpdateViewData reloads the owner with a GET, and UpdateServerData sends the current values
 * with a PUT and returns no task, unlike the section views that return one.
 */
using System;

using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class Owner : Resource
    {

        internal Owner(EvteTo.VimAutomation.Cloud.Schema.OwnerType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.OwnerType ownerType = (EvteTo.VimAutomation.Cloud.Schema.OwnerType)schemaObjectData;
            // User is reassigned on every populate with whatever the converter returns, so the
            // previous reference is always replaced.
            this._user = SchemaConvertable.ConvertFromSchemaObject<Reference>(ownerType.User, client);
            this.AfterUpdateFromServer();
        }

        public Owner(string href, CloudClient client) : base(href, client)
        {
        }

        public Owner()
        {

        }

        private Reference _user;


        public Reference User
        {
            get { return _user; }
            set { _user = value; }
        }


        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.OwnerType ownerType = new EvteTo.VimAutomation.Cloud.Schema.OwnerType();

            ownerType.type = this.Type;

            ownerType.href = this.Href;

            ownerType.AnyAttr = this.AnyAttr;

            // Extensions and links are rebuilt into new arrays of the same length, each element
            // through its own GetSchemaObject; null arrays stay null.
            if (this.VCloudExtension != null)
            {
                ownerType.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i += 1)
                {
                    ownerType.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject(); ;
                }
            }

            if (this.Link != null)
            {
                ownerType.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i += 1)
                {
                    ownerType.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject(); ;
                }
            }

            // A null User is left out of the schema object.
            if (this.User != null)
            {
                ownerType.User = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.User.GetSchemaObject(); ;
            }
            return ownerType;
        }


        /** <summary>
          * Update the in-memory representation of this object from the server.
          * </summary>
          */
        public override void UpdateViewData()
        {
            EvteTo.VimAutomation.Cloud.Schema.OwnerType schemaObject;
            try
            {
                // The GET reads an OwnerType from GetHref(); only a successful read reaches
                // PopulateFromSchemaObject, so a failure leaves the current values in place.
                schemaObject = this.Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.OwnerType>(this.GetHref());
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, this.Client);
            }
            this.PopulateFromSchemaObject(schemaObject, this.Client);
        }


        /** <summary>
          * Specify the owner of a resource.
          * Output: No content
          * </summary>
          */
        public void UpdateServerData()
        {
            EvteTo.VimAutomation.Cloud.Schema.OwnerType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.OwnerType)this.GetSchemaObject();
            // The hook receives the same instance that is then sent, so any changes it makes are
            // included in the PUT.
            this.BeforeUpdateServerData(schemaObject);
            try
            {
                // Put sends the serialized owner to Href and returns nothing to the caller; errors
                // are rethrown after ExceptionUtil converts them.
                this.Client.RestClient.Put(Href, schemaObject);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, this.Client);
            }
        }


    }
}
