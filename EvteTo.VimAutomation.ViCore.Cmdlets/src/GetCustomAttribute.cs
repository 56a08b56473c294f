#region Using directives

using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using CmdletWorker = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using EvteTo.VimAutomation.Sdk.Interop;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

#endregion

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Gets a custom attribute from any vSphere objects.
   /// </para>
   /// <para type="description">The Get-CustomAttribute gets a custom attribute from any vSphere objects.
   /// </para>
   /// <para type="link">Get-View</para>
   /// <para type="link">Get-VIProperty</para>
   /// <para type="link">Set-VIProperty</para>
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "CustomAttribute", ConfirmImpact = ConfirmImpact.None)]
   public class GetCustomAttribute : BaseCmdlet, ParallelConnectionExecutor
   {
      /// <summary>
      /// Keeps ids unsimplified: an id is a key or a Uid, and a Uid matches its own server's
      /// attribute alone.
      /// </summary>
      public GetCustomAttribute()
      {
         _uidDispatchHelper.SimplifyIds = false;
      }

      #region Parameters

      /// <summary>
      /// <para type="description">Specifies one or more ids of the custom attribute(s) to get.
      /// </para>
      /// </summary>
      [Parameter(ValueFromPipelineByPropertyName = false)]
      [ValidateNotNull]
      public string[] Id
      {
         get { return this._id; }
         set { this._id = value; }
      }
      private string[] _id;

      /// <summary>
      /// <para type="description">Specifies one or more names of the custom attribute(s) to get.
      /// </para>
      /// </summary>
      [Parameter(Position = 0)]
      [ValidateNotNull]
      public string[] Name
      {
         get { return this._name; }
         set { this._name = value; }
      }
      private string[] _name;

      /// <summary>
      /// <para type="description">Filters the retrieved custom attributes by their target types.
      /// </para>
      /// </summary>
      [Parameter(Position = 1)]
      public CustomAttributeTargetType[] TargetType
      {
         get { return _targetType; }
         set { _targetType = value; }
      }
      private CustomAttributeTargetType[] _targetType;

      /// <summary>
      /// <para type="description">Filters the retrieved custom attributes by their global scope.
      /// </para>
      /// </summary>
      [Parameter]
      public SwitchParameter Global
      {
         get { return _global; }
         set { _global = value; }
      }
      private bool _global;
      #endregion

      #region Overrides of BaseCmdlet

      [Parameter(ParameterSetName = "GetByMoRef")]
      [ObnArgumentTransformation(new[] { typeof(Types.V1.VIServer) }, Critical = true)]
      public Types.V1.VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private Types.V1.VIServer[] _server;

      /// <summary>
      /// Returns a list of VIConnection objects which correspond to the Server 
      /// parameter of the cmdlet or the current default connections
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }
      #endregion

      #region CmdletWorker

      /// <summary>
      /// Returning null gives no affected object types for this cmdlet.
      /// </summary>
      protected override Type[] AffectedObjectTypes {
         get {
            return null;
         }
      }

      /// <summary>
      /// Implements the main logic of the cmdlet
      /// </summary>
      /// <param name="moList">List of InvotyItemImplBase objects which will be passed to the cmdlet's worker</param>
      /// <returns>List of TaskManager.Tasks</returns>
      protected override List<Task> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList) {
         // Work is done by the worker built in CreateWorker, so this override always throws and
         // must not be reached.
         throw new NotImplementedException("The cmdlet logic is implemented in GetCustomAttributeWorker class");
      }

      /// <summary>
      /// Cmdlet specific handling of the ErrorsByType
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         // Check whether objects were found for certain criteria and if not, report errors
         _outputHelper.ReportErrorIfNotFound(Name);
         // Not-found errors are reported before the base handling runs; only Name is checked here,
         // so ids with no match produce no error.
         base.EndProcessingErrorHandled();
      }

      #endregion

      #region ParallelConnectionExecutor Members

      /// <summary>
      /// Called once per connection; passes the bound parameter values to the worker, and the
      /// worker queries that connection on its own.
      /// </summary>
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The argument order must match the worker constructor, which takes target types and the
         // global flag before ids.
         return new GetCustomAttributeWorker(outputSink, connectionId, moList.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(), _name, _targetType, _global, _id);
      }

      #endregion

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
   }

   /// <summary>
   /// Worker that fetches custom attributes matching the name, id, target type and global filters
   /// from one connection.
   /// </summary>
   public class GetCustomAttributeWorker : CmdletWorker
   {
      private readonly string[] _name;
      private readonly string[] _id;
      private readonly CustomAttributeTargetType[] _targetType;
      private readonly bool _global;

      public GetCustomAttributeWorker(ThreadSafeList outputSink,
                                      string connectionId,
                                      List<VIObjectCoreInterop> moList,
                                      string[] name, CustomAttributeTargetType[] targetType, bool global, string[] id)
          : base(outputSink, connectionId, moList)
      {
         _name = name;
         _id = id;
         _targetType = targetType;
         _global = global;
      }
    
      /// <summary>
      /// The object list is ignored; the query depends only on the filters given to the
      /// constructor.
      /// </summary>
      protected override List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         try
         {
            // A VimException from the query or from enumerating the results is passed to the error
            // service, so any results written before it stay in the output.
            var annotations = Client.InventoryService.GetAnnotation(_name, _id, _targetType, _global);
            
            foreach(var annotation in annotations)
            {
               WriteOutput(annotation);
            }
         }
         catch(Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
         }

         return null;
      }
   }
}
