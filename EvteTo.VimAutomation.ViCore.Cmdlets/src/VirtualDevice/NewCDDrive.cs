/*
 * New-CDDrive cmdlet that adds a CD drive to each piped virtual machine, backed by an ISO path or
 * a host device and optionally connected at power on. DoWork installs ErrorCallback for its whole
 * body, builds one confirmation message naming all target machines, and after a single
 * ShouldProcess check calls the virtual device service once per machine, collecting the returned
 * tasks. A failure on one machine is written as a non-terminating error so the remaining machines
 * are still processed.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
	// Cmdlet args and output.
	[Cmdlet(VerbsCommon.New, "CDDrive", 
      SupportsShouldProcess = true, 
	  ConfirmImpact = ConfirmImpact.Medium)]
   public class NewCDDrive : VirtualDeviceCreator
   {
      #region Cmdlet parameters
      
      /// <summary>
      /// Backing fields for the parameters below; they keep their default null or false when a
      /// parameter is not given.
      /// </summary>
      private string _isoPath;
      private string _hostDevice;
      private bool _startConnected;
      

      /// <summary>
      /// <para type="description">This is a path to an ISO which will be mounted on the target VM.</para>
      /// </summary>
      [Parameter]
      [ValidateNotNull]
      public string IsoPath
      {
         get { return _isoPath; }
         set { _isoPath = value; }
      }
      
      /// <summary>
      /// <para type="description">This is a name of a CDDrive' backing on the client VM's host.</para>
      /// </summary>
      [Parameter]
      [ValidateNotNull]
      public string HostDevice
      {
         get { return _hostDevice; }
         set { _hostDevice = value; }
      }

      /// <summary>
      /// <para type="description">If this is set, the device will be connected when the target VM is power on.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter StartConnected
      {
         get { return _startConnected; }
         set { _startConnected = value; }
      }
      
		#endregion
		
		#region private methods
		
      private bool ErrorCallback(VimException error)
      {
         // An InvalidDatastore error becomes a terminating error only when an ISO path was
         // supplied; otherwise it, like every other error, is written as non-terminating and true
         // is returned.
         if (!String.IsNullOrEmpty(_isoPath) && error is InvalidDatastore)
         {
            throw ExceptionHelper.MakeDistributedTerminatingError(error);
         }
         _messageHelper.WriteNonTerminatingError(error);
         return true;
      }

		#endregion
      
		#region Visible methods

		protected override string CmdletName
		{
			 get { return "New-CDDrive"; }
		}
		
		protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
		{
			List<TaskInterop> resultList = new List<TaskInterop>();
			List<VirtualMachineInterop> vmList;
         List<NamedObject> namedMoList;
         string actionText;
			
         using (new ErrorCallbackScope(new CustomErrorCallback(new ErrorHandler(ErrorCallback))))
         {
            // The incoming list is downcast to virtual machines, then upcast to NamedObject only
            // so their names can go into the confirmation text.
            vmList = CommonUtil.DowncastList<VIObjectCoreInterop, VirtualMachineInterop>(
               CommonUtil.NullToDefault<List<VIObjectCoreInterop>>(moList));
            
            namedMoList = CommonUtil.UpcastList<VirtualMachineInterop, NamedObject>(
               CommonUtil.NullToDefault<List<VirtualMachineInterop>>(vmList));
               
            actionText = string.Format(
               ResourceHelper.ResourceService.GetString("Core_NewCDDrive_DoWork_ActionMessage"),
               FormattingHelper.NamesToString(namedMoList),
               _isoPath,
               _hostDevice,
               _startConnected);

            // One confirmation covers all machines; if it is declined, no device is created and
            // the empty result list is returned.
            if (ShouldProcess(actionText, actionText, actionText))
            {
               foreach (var vm in vmList)
               {
                  try
                  {
                     // ShouldRunAsync is passed through and each call's task is added in machine
                     // order; with three machines where the second fails, the list holds two tasks
                     // and the third machine is still processed.
                     resultList.Add(client.VirtualDeviceService.NewVirtualCDDrive(
												vm,
												_isoPath,
												_hostDevice,
												_startConnected,
												ShouldRunAsync));
                  }
                  catch (VimException exc)
                  {
                     // Catch exceptions on a per-object basis.
							// Write the exception as a non-terminating error and continue with the other VMs.
							_messageHelper.WriteNonTerminatingError(exc);
                  }
                  catch (Exception exc)
                  {
                     // custom exception may come from some nested code
                     MessageHelper.WriteNonTerminatingError(exc, client.ConnectionId);
                  }
               }
            }
         }
			return resultList;
		}
		
		#endregion
   }
}
