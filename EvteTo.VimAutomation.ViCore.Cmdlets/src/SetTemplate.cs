using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   #region Set-Template

   /// <summary>
   /// <para type="synopsis">Sets a template.</para>
   /// <para type="description">The Set-Template cmdlet sets the properties of a template. You can use the cmdlet to rename the template and convert the template to a virtual machine. The cmdlet returns an asynchronous task, which you can track with the Get-Task cmdlet.</para>
   /// </summary>
   /// <example>
   /// <code>PS C:\> Set-Template -Template $template -Name "Test Template"</code>
   /// <para>Sets the name of template $template to "Test Template".</para>
   /// </example>
   /// <example>
   /// <code>PS C:\> $task=Set-Template -Template $template -ToVM -RunAsync</code>
   /// <para>Converts template $template to a virtual machine.</para>
   /// </example>
   /// <para type="link">Set-Template</para>
   /// <para type="link">Get-Template</para>
   /// <para type="link">Get-Task</para>
   /// </summary>
   [Cmdlet("Set", "Template", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class SetTemplate : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Private members

      /// <summary>
      /// The fields behind the parameters. The setters only store values; all checks run in the
      /// override methods.
      /// </summary>
      private string _name;
      private bool _toVM;
      private VIServer[] _server;
      private bool _runAsync;
      /// <summary>
      /// This starts as DefaultTemplateValue.ArrayInstance rather than null, so reading it before
      /// binding returns that shared instance.
      /// </summary>
      private Template[] _template = DefaultTemplateValue.ArrayInstance;

      #endregion

      #region Cmdlets' parameters

      /// <summary>
      /// <para type="description">Specifies the template whose properties you want to set.</para>
      /// </summary>
      [ViParameter(Mandatory = true)]
      [Parameter(ValueFromPipeline = true, Position = 0)]
      [ProviderContext(SearchUp = false)]
      [ObnArgumentTransformation(typeof(Template))]
      public Template[] Template
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _template; }
         [System.Diagnostics.DebuggerStepThrough]
         set { _template = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the new name of the template.</para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public string Name
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _name; }
         [System.Diagnostics.DebuggerStepThrough]
         set { _name = value; }
      }

      /// <summary>
      ///<para type="description">When specified the cmdlet will convert the specified template to virtual machine.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter ToVM
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _toVM; }
         [System.Diagnostics.DebuggerStepThrough]
         set { _toVM = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the vSphere servers on which you want to perform the operation. To specify multiple servers, use the vSphere server objects that are returned by the Connect-VIServer cmdlet. If you do not specify a value for the Server parameter, Windows PowerShell uses the default server. If there are multiple vSphere connections but no default servers, the operation fails.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _server; }
         [System.Diagnostics.DebuggerStepThrough]
         set { _server = value; }
      }

      /// <summary>
      /// <para type="description">When specified, it instructs the cmdlet to execute the operation and then immediately return an asynchronous task. The task continues to run unaffected. Monitor the progress and state of the task by retrieving the Task object with the Get-Task cmdlet.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         [System.Diagnostics.DebuggerHidden]
         get { return _runAsync; }
         [System.Diagnostics.DebuggerHidden]
         set { _runAsync = value; }
      }

      #endregion

      #region BaseCmdlet and overrides

      public SetTemplate()
      {
         // Looked up once per cmdlet instance. It is the first format argument of every
         // per-template confirmation message in DoWork.
         _opName = ResourceHelper.ResourceService.GetString("Core_SetTemplate_OperationName");
      }

      /// <summary>
      /// This ties the base class's async handling to -RunAsync. The same value is passed to
      /// SetTemplate for each template, so the two always agree.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(Template) }; }
      }

      /// <summary>
      /// Only the name length is checked here. A null _name passes, because renaming is optional
      /// when -ToVM is given.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         SharedParameterHelper.TryValidateInventoryItemNameLength(_name);
         return true;
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         // The Template objects become the list the base class works from. "Template" is the
         // parameter name reported for this list.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(Template).ToArray();
         parameterName = "Template";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // With neither a new name nor -ToVM there is nothing to change. This is rejected before
         // any server call.
         if (Name == null && ToVM == false)
         {
            var viErr = ExceptionHelper.CreateClientSideException("Core_SetTemplate_DoWork_NoParameterSpecified",
                                                                  EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                                                                  null, null, typeof(ViError),
                                                                  ResourceHelper.ResourceService, client.ConnectionId);

            // This is a terminating error, so it stops the whole pipeline, not just the current
            // template.
            throw ExceptionHelper.MakeDistributedTerminatingError(viErr);
         }

         var tasks = new List<TaskInterop>();

         // The cast assumes every item is a TemplateInterop. Any other item throws
         // InvalidCastException and is not caught by the handlers below.
         foreach (TemplateInterop templateItem in moList)
         {
            string actionMsg = ResourceHelper.ResourceService.GetString("Core_SetTemplate_DoWork_ActionMessage");
            string actionCaption = ResourceHelper.ResourceService.GetString("Core_SetTemplate_DoWork_ActionCaption");

            string longMsg = string.Format(actionMsg, _opName, templateItem.Name);
            // -WhatIf and -Confirm are honoured per template. A declined template is skipped
            // without an error and adds no task.
            if (ShouldProcess(longMsg, longMsg, actionCaption))
            {
               try
               {
                  // Name may be null (convert only) and ToVM may be false (rename only). Both may
                  // also be sent in one call.
                  tasks.Add(client.VmService.SetTemplate(templateItem, Name, ToVM, ShouldRunAsync));
               }
               catch (VimException viEx)
               {
                  // A failure on one template is reported as non-terminating, so the loop goes on
                  // to the rest. The failed template adds no task.
                  _messageHelper.WriteNonTerminatingError(viEx);
               }
               catch (Exception e)
               {
                  // Other exceptions are tagged with the connection id so the error shows which
                  // server it came from.
                  _messageHelper.WriteNonTerminatingError(e, client.ConnectionId);
               }
            }
         }

         // This can be empty when every template was declined or failed.
         return tasks;
      }

      #endregion
   }

   #endregion
}
