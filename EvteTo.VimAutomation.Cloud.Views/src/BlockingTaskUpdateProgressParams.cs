/*
 * Adds an optional timeout to the blocking-task action body for the update-progress action. The
 * nullable field maps to the schema's value-plus-Specified pair in both directions: a set value
 * gives Specified true, and null gives Specified false.
 */
using System;
using Spring.Rest.Client;

namespace EvteTo.VimAutomation.Cloud.Views
{
    using CIS = EvteTo.VimAutomation.Cloud.Schema;

    
    public class BlockingTaskUpdateProgressParams : BlockingTaskOperationParams
    {

        /// <summary>
        /// Null means no timeout has been specified.
        /// </summary>
        private System.Nullable<long> _timeoutValueInMilliseconds;

        internal BlockingTaskUpdateProgressParams(CIS.BlockingTaskUpdateProgressParamsType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            CIS.BlockingTaskUpdateProgressParamsType typedObject = (CIS.BlockingTaskUpdateProgressParamsType)schemaObjectData;
            // When the schema says no value was specified, the field is left as it was: null on a
            // fresh instance, or the earlier value if this instance is repopulated.
            if (typedObject.TimeoutValueInMillisecondsSpecified)
            {
                _timeoutValueInMilliseconds = typedObject.TimeoutValueInMilliseconds;
            }
            AfterUpdateFromServer();
        }

        public BlockingTaskUpdateProgressParams(string href, CloudClient client)
            : base(href, client)
        {
        }

        public BlockingTaskUpdateProgressParams()
            : base()
        {
        }

        public System.Nullable<long> TimeoutValueInMilliseconds
        {
            get
            {
                return this._timeoutValueInMilliseconds;
            }
            set
            {
                this._timeoutValueInMilliseconds = value;
            }
        }

        /// <summary>
        /// Builds the schema object directly rather than through the base GetSchemaObject. Message
        /// is therefore copied again here.
        /// </summary>
        internal override object GetSchemaObject()
        {
            CIS.BlockingTaskUpdateProgressParamsType typedObject = new CIS.BlockingTaskUpdateProgressParamsType();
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
            // For example, 60000 gives a value of 60000 with Specified true. Null gives Specified
            // false and leaves the schema value at its default.
            if (this.TimeoutValueInMilliseconds != null)
            {
                typedObject.TimeoutValueInMilliseconds = this.TimeoutValueInMilliseconds.Value;
                typedObject.TimeoutValueInMillisecondsSpecified = true;
            }
            else
            {
                typedObject.TimeoutValueInMillisecondsSpecified = false;
            }
            return typedObject;
        }
    }
}
