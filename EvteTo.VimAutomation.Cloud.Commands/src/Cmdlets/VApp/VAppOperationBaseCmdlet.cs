/*
 * Shared base for cmdlets that apply one server operation to each vApp passed by parameter or
 * pipeline. A subclass supplies only GetOperation, which returns a delegate over the connected
 * client. DoWork confirms each vApp with ShouldProcess, runs the delegate and gathers the non-null
 * tasks it returns. A failure on one vApp is written as a non-terminating error and the remaining
 * vApps are still processed, and RunAsync feeds ShouldRunAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets.VApp
{
   public abstract class VAppOperationBaseCmdlet : CIBaseCmdlet
   {
      #region Parameters

      [Parameter(Position = 0,
                 ValueFromPipeline = true,
                 Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(CIVApp))]
      [ViParameter(Mandatory = true)]
      public CIVApp[] VApp { get; set; }

      [Parameter]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server { get; set; }

      /// <summary>
      /// Off unless -RunAsync is given; ShouldRunAsync hands this value to the base cmdlet.
      /// </summary>
      private SwitchParameter _runAsync = false;

      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      #endregion

      protected override bool ShouldRunAsync
      {
         get
         {
            return _runAsync;
         }
      }

      public delegate TaskInterop VAppOperation(CIVAppInterop vapp);

      /// <summary>
      /// Called once per vApp inside DoWork, so the delegate always uses the client that DoWork
      /// received.
      /// </summary>
      protected abstract VAppOperation GetOperation(CIClient client);

      #region CIBaseCmdlet Overrides

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, 
                                                           out string parameterName, 
                                                           out bool isServerParameterObnOnly)
      {
         parameterName = "VApp";

         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(VApp).ToArray();

         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(CIClient client,
                                                            List<VIObjectCoreInterop> moList)
      {
         var taskList = new List<TaskInterop>();

         foreach (CIVAppInterop vapp in CommonUtil.DowncastList<VIObjectCoreInterop, CIVAppInterop>(moList))
         {
            try
            {               
               // The action text is the command name with hyphens turned into spaces; for example,
               // Restart-CIVApp becomes Restart CIVApp.
               if (ShouldProcess(vapp.Name, MyInvocation.MyCommand.Name.Replace("-", " ")))
               {                  
                  TaskInterop task = GetOperation(client)(vapp);
                  
                  // Operations may return null; only real tasks are handed back to the base
                  // cmdlet.
                  if (task != null)
                  {
                     taskList.Add(task);
                  }
               }
            }
            catch (CIException ex)
            {
               // exceptions derived from CiBaseException are terminating if we are
               // executing as a single task. In the case of as list task we 
               // consider the cmdlet not unwindable and we make the exceptions
               // as un-terminating
               MessageHelper.WriteNonTerminatingError(ex);
            }
            catch (Exception ex)
            {
               // Other exceptions are written together with the connection id, while CIException
               // above is written without it. In either case the loop goes on to the next vApp.
               MessageHelper.WriteNonTerminatingError(ex,
                                       client.ConnectionId);
            }
         }

         // returns a list of tasks executed by this cmdlet (nulls are filtered)
         return taskList;
      }

      #endregion
   }
}
