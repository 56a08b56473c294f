/*
 * Wraps a server-side blocking task as a view object and lets the caller read its status, refresh
 * it, and send abort, fail, resume or progress-update actions for it. Schema data comes in through
 * PopulateFromSchemaObject and goes out through GetSchemaObject. Every server call goes through
 * Client.RestClient and rethrows failures as the exception built by
 * ExceptionUtil.ConvertException. Each action has two overloads that post to the same action
 * address. One builds the request from loose arguments and the other converts a ready-made params
 * view. Only UpdateProgress reads a body back, and it returns it as a separate BlockingTask
 * instead of changing this one.
 */
using System;
using System.Linq;
using Spring.Rest.Client;

namespace EvteTo.VimAutomation.Cloud.Views
{
    using CIS = EvteTo.VimAutomation.Cloud.Schema;

    
    /// <summary>
    /// Adds the blocking-task status to the common task-request fields inherited from
    /// TaskRequestBase, along with the actions the server accepts on the task.
    /// </summary>
    public class BlockingTask : TaskRequestBase
    {

        /// <summary>
        /// Holds the status string exactly as the server sent it, or as a caller set it. No check
        /// or mapping is applied in either direction.
        /// </summary>
        private string _status;

        /// <summary>
        /// The base constructor shown in TaskRequestBase also calls the virtual
        /// PopulateFromSchemaObject, which dispatches to the override below. Population therefore
        /// runs again here and writes the same values a second time.
        /// </summary>
        internal BlockingTask(CIS.BlockingTaskType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// The base populate runs first so the inherited fields are filled before the status is
        /// read. The cast throws InvalidCastException if the data is not a BlockingTaskType.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            CIS.BlockingTaskType typedObject = (CIS.BlockingTaskType)schemaObjectData;
            _status = typedObject.status;
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Sets only what the base keeps from the href. Status and the other data stay unset until
        /// UpdateViewData fetches them.
        /// </summary>
        public BlockingTask(string href, CloudClient client)
            : base(href, client)
        {
        }

        public BlockingTask()
            : base()
        {
        }

        public string Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        /// <summary>
        /// Builds the full schema object field by field instead of calling the base
        /// GetSchemaObject. Any field added to TaskRequestBase or its bases must therefore be
        /// copied here as well, or it is silently dropped from this type's output.
        /// </summary>
        internal override object GetSchemaObject()
        {
            CIS.BlockingTaskType typedObject = new CIS.BlockingTaskType();
            typedObject.id = this.Id;
            typedObject.status = this.Status;
            typedObject.timeoutDate = this.TimeoutDate;
            typedObject.createdTime = this.CreatedTime;
            typedObject.name = this.Name;
            typedObject.type = this.Type;
            typedObject.href = this.Href;
            typedObject.timeoutAction = this.TimeoutAction;
            typedObject.AnyAttr = this.AnyAttr;
            // A null VCloudExtension or Link array stays null on the schema object. An empty array
            // produces an empty array.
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
            typedObject.Description = this.Description;
            // Tasks and the three references are converted only when set. A null one is left unset
            // on the schema object.
            if (this.Tasks != null)
            {
                typedObject.Tasks = (CIS.TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            if (this.Organization != null)
            {
                typedObject.Organization = (CIS.ReferenceType)this.Organization.GetSchemaObject();
            }
            if (this.User != null)
            {
                typedObject.User = (CIS.ReferenceType)this.User.GetSchemaObject();
            }
            if (this.TaskOwner != null)
            {
                typedObject.TaskOwner = (CIS.ReferenceType)this.TaskOwner.GetSchemaObject();
            }
            return typedObject;
        }

        /// <summary>
        /// Refreshes the view data by fetching it from the server. The representation that is returned is used to repopulate the current instance with the fresh server data.
        /// </summary>
        public override void UpdateViewData()
        {
            // Refreshes this instance in place, unlike UpdateProgress, which returns a new object.
            CIS.BlockingTaskType schemaObj;
            try
            {
                // GETs the representation from GetHref(). Any failure, including a response that
                // cannot be read as this type, is converted before leaving the method.
                schemaObj = Client.RestClient.GetForObject<CIS.BlockingTaskType>(GetHref());
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            PopulateFromSchemaObject(schemaObj, this.Client);
        }

        /// <summary>
        /// Aborts the blocking task.
        /// </summary>
        public virtual void Abort(
             System.String message
            , Link[] link, System.String type, System.String href
        )
        {
            // Builds the request body directly from the arguments. Link objects are turned into
            // schema links by ConvertArrayToSchemaObject, and type and href describe the params
            // object itself, not the task.
            CIS.BlockingTaskOperationParamsType operationInputParams = new CIS.BlockingTaskOperationParamsType();
            operationInputParams.Message = message;
            operationInputParams.Link = Views.Util.CommonUtils.ConvertArrayToSchemaObject<Link, CIS.LinkType>(link);
            operationInputParams.type = type;
            operationInputParams.href = href;
            // The action address is composed from the client's base address, this view's Href and
            // the path template with its "{id}" placeholder. Href must therefore be set before any
            // action is sent.
            string opUrl = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/blockingTask/{id}/action/abort");
            try
            {
                // PostForMessage is used because the abort response body is not turned into a
                // view. Success leaves this instance unchanged, so call UpdateViewData to see the
                // new state.
                this.Client.RestClient.PostForMessage(opUrl, operationInputParams);
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        /// <summary>
        /// Aborts the blocking task.
        /// </summary>
        /// <param name="blockingTaskOperationParams">The operation input </param>
        public virtual void Abort(
            BlockingTaskOperationParams blockingTaskOperationParams
        )
        {
            // The given params view is converted to its schema form first. Its Message, links,
            // type and href become the request body.
            CIS.BlockingTaskOperationParamsType operationInputParams = Views.Util.CommonUtils.ConvertSingleObjectToSchemaObject<CIS.BlockingTaskOperationParamsType>(blockingTaskOperationParams);
            string opUrl = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/blockingTask/{id}/action/abort");
            try
            {
                this.Client.RestClient.PostForMessage(opUrl, operationInputParams);
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        /// <summary>
        /// Fails the blocking task.
        /// </summary>
        public virtual void Fail(
             System.String message
            , Link[] link, System.String type, System.String href
        )
        {
            // Same request shape as Abort, sent to the fail action address.
            CIS.BlockingTaskOperationParamsType operationInputParams = new CIS.BlockingTaskOperationParamsType();
            operationInputParams.Message = message;
            operationInputParams.Link = Views.Util.CommonUtils.ConvertArrayToSchemaObject<Link, CIS.LinkType>(link);
            operationInputParams.type = type;
            operationInputParams.href = href;
            string opUrl = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/blockingTask/{id}/action/fail");
            try
            {
                this.Client.RestClient.PostForMessage(opUrl, operationInputParams);
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        /// <summary>
        /// Fails the blocking task.
        /// </summary>
        /// <param name="blockingTaskOperationParams">The operation input </param>
        public virtual void Fail(
            BlockingTaskOperationParams blockingTaskOperationParams
        )
        {
            // Same as the other Fail overload, but the body comes from a converted params view.
            CIS.BlockingTaskOperationParamsType operationInputParams = Views.Util.CommonUtils.ConvertSingleObjectToSchemaObject<CIS.BlockingTaskOperationParamsType>(blockingTaskOperationParams);
            string opUrl = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/blockingTask/{id}/action/fail");
            try
            {
                this.Client.RestClient.PostForMessage(opUrl, operationInputParams);
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        /// <summary>
        /// Resumes the blocking task.
        /// </summary>
        public virtual void Resume(
             System.String message
            , Link[] link, System.String type, System.String href
        )
        {
            // Same request shape as Abort, sent to the resume action address.
            CIS.BlockingTaskOperationParamsType operationInputParams = new CIS.BlockingTaskOperationParamsType();
            operationInputParams.Message = message;
            operationInputParams.Link = Views.Util.CommonUtils.ConvertArrayToSchemaObject<Link, CIS.LinkType>(link);
            operationInputParams.type = type;
            operationInputParams.href = href;
            string opUrl = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/blockingTask/{id}/action/resume");
            try
            {
                this.Client.RestClient.PostForMessage(opUrl, operationInputParams);
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        /// <summary>
        /// Resumes the blocking task.
        /// </summary>
        /// <param name="blockingTaskOperationParams">The operation input </param>
        public virtual void Resume(
            BlockingTaskOperationParams blockingTaskOperationParams
        )
        {
            // Same as the other Resume overload, but the body comes from a converted params view.
            CIS.BlockingTaskOperationParamsType operationInputParams = Views.Util.CommonUtils.ConvertSingleObjectToSchemaObject<CIS.BlockingTaskOperationParamsType>(blockingTaskOperationParams);
            string opUrl = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/blockingTask/{id}/action/resume");
            try
            {
                this.Client.RestClient.PostForMessage(opUrl, operationInputParams);
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        /// <summary>
        /// Updates the progress of the operation tracked by the blocking task.
        /// </summary>
        /// <returns>The blocking task returned by the server.</returns>
        public virtual BlockingTask UpdateProgress(
             System.Nullable<System.Int64> timeoutValueInMilliseconds
            , System.String message
            , Link[] link, System.String type, System.String href
        )
        {
            CIS.BlockingTaskUpdateProgressParamsType operationInputParams = new CIS.BlockingTaskUpdateProgressParamsType();
            // The Specified flag records whether a timeout was given. For example, null gives
            // false and leaves the value at its default, while 30000 gives true and sets 30000.
            operationInputParams.TimeoutValueInMillisecondsSpecified = timeoutValueInMilliseconds.HasValue;
            if (timeoutValueInMilliseconds.HasValue)
            {
                operationInputParams.TimeoutValueInMilliseconds = timeoutValueInMilliseconds.Value;
            }
            operationInputParams.Message = message;
            operationInputParams.Link = Views.Util.CommonUtils.ConvertArrayToSchemaObject<Link, CIS.LinkType>(link);
            operationInputParams.type = type;
            operationInputParams.href = href;
            CIS.BlockingTaskType schemaObj;
            string opUrl = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/blockingTask/{id}/action/updateProgress");
            try
            {
                // PostForObject is used here because the server's answer is read back as a
                // BlockingTaskType.
                schemaObj = this.Client.RestClient.PostForObject<CIS.BlockingTaskType>(opUrl, operationInputParams);
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            // The answer is wrapped in a new view sharing this client. This instance keeps its old
            // data.
            EvteTo.VimAutomation.Cloud.Views.BlockingTask view = new EvteTo.VimAutomation.Cloud.Views.BlockingTask(schemaObj, this.Client);
            return view;
        }

        /// <summary>
        /// Updates the progress of the operation tracked by the blocking task.
        /// </summary>
        /// <param name="blockingTaskUpdateProgressParams">The operation input </param>
        /// <returns>The blocking task returned by the server.</returns>
        public virtual BlockingTask UpdateProgress(
            BlockingTaskUpdateProgressParams blockingTaskUpdateProgressParams
        )
        {
            // The params view supplies the timeout and its Specified flag through its own
            // GetSchemaObject, so null there means no timeout is sent.
            CIS.BlockingTaskUpdateProgressParamsType operationInputParams = Views.Util.CommonUtils.ConvertSingleObjectToSchemaObject<CIS.BlockingTaskUpdateProgressParamsType>(blockingTaskUpdateProgressParams);
            CIS.BlockingTaskType schemaObj;
            string opUrl = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/blockingTask/{id}/action/updateProgress");
            try
            {
                schemaObj = this.Client.RestClient.PostForObject<CIS.BlockingTaskType>(opUrl, operationInputParams);
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.BlockingTask view = new EvteTo.VimAutomation.Cloud.Views.BlockingTask(schemaObj, this.Client);
            return view;
        }

    }
}
