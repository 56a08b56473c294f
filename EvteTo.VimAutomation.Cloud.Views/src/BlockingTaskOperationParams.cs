/*
 * Carries the body sent with the abort, fail and resume actions of a blocking task: a message plus
 * the common resource fields. It converts between its view form and the matching schema object,
 * the same way the other views here do. BlockingTaskUpdateProgressParams extends it with a
 * timeout.
 */
using System;
using Spring.Rest.Client;

namespace EvteTo.VimAutomation.Cloud.Views
{
    using CIS = EvteTo.VimAutomation.Cloud.Schema;

    
    public class BlockingTaskOperationParams : Resource
    {

        private string _message;

        internal BlockingTaskOperationParams(CIS.BlockingTaskOperationParamsType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// The base fields are filled first. The cast also accepts the update-progress schema type,
        /// because the derived class passes its own data through here.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            CIS.BlockingTaskOperationParamsType typedObject = (CIS.BlockingTaskOperationParamsType)schemaObjectData;
            _message = typedObject.Message;
            AfterUpdateFromServer();
        }

        public BlockingTaskOperationParams(string href, CloudClient client)
            : base(href, client)
        {
        }

        public BlockingTaskOperationParams()
            : base()
        {
        }

        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
            }
        }

        /// <summary>
        /// Copies the resource fields and Message into a new schema object without calling the
        /// base. A null Link or VCloudExtension array stays null.
        /// </summary>
        internal override object GetSchemaObject()
        {
            CIS.BlockingTaskOperationParamsType typedObject = new CIS.BlockingTaskOperationParamsType();
            typedObject.type = this.Type;
            typedObject.href = this.Href;
            typedObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                typedObject.VCloudExtension = new CIS.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    typedObject.VCloudExtension[i] = (CIS.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
            if (this.Link != null)
            {
                typedObject.Link = new CIS.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    typedObject.Link[i] = (CIS.LinkType)this.Link[i].GetSchemaObject();
                }
            }
            typedObject.Message = this.Message;
            return typedObject;
        }
    }
}
