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
using EvteTo.VimAutomation.ViCore.Util10Ps;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
	// Cmdlet args and output.
	[Cmdlet(VerbsCommon.New, "FloppyDrive", 
      SupportsShouldProcess = true, 
	  ConfirmImpact = ConfirmImpact.Medium)]
   public class NewFloppyDrive : VirtualDeviceCreator
   {
      #region Cmdlet parameters
      
      private string _floppyImagePath;
      private string _newFloppyImagePath;
      private string _hostDevice;
      private bool _startConnected;
      

      /// <summary>
      /// <para type="description">Path to a floppy image on the datastore that will be mounted on the target VM.</para>
      /// </summary>
      [Parameter]
      [ValidateNotNull]
      public string FloppyImagePath
      {
         get { return _floppyImagePath; }
         set { _floppyImagePath = value; }
      }
      
      /// <summary>
      /// <para type="description">NewFloppyImagePath specifies that a new, blank floppy image should be created on a datastore.
      ///  We use a file path on the datastore to point to the location we want to create the new image.
      ///  Since we are using a file path we should not use backslashes in the name.
      /// </para>
      /// </summary>
      [Parameter]
      [ValidateNotNull]
      public string NewFloppyImagePath
      {
         get { return _newFloppyImagePath; }
         set { _newFloppyImagePath = value; }
      }
      
      /// <summary>
      /// <para type="description">This is a name of the 'FloppyDrive' backing on the client VM's host.</para>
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
      
      /// <summary>
      /// A bad datastore aborts the command only when an existing image path or a new image path is
      /// set, since every machine would share that path. Host device errors and all other errors
      /// are reported and processing continues.
      /// </summary>
      private bool ErrorCallback(VimException error)
      {
         if (!String.IsNullOrEmpty(_floppyImagePath) || !String.IsNullOrEmpty(_newFloppyImagePath))
         {
            if (error is InvalidDatastore)
            {
               throw ExceptionHelper.MakeDistributedTerminatingError(error);
            }
         }
         _messageHelper.WriteNonTerminatingError(error);
         return true;
      }
      
      #endregion
      
      #region Validation
      
      /// <summary>
      /// Rejects more than one backing source. Empty strings count as unset, so for example
      /// FloppyImagePath "a" with HostDevice "" passes. Giving none of the three is also accepted.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         int cnt = 0;
         if (!string.IsNullOrEmpty(_floppyImagePath)) {
            cnt++;
         }
         if (!string.IsNullOrEmpty(_newFloppyImagePath)) {
            cnt++;
         }
         if (!string.IsNullOrEmpty(_hostDevice)) {
            cnt++;
         }
         
         // Only one of the following is acceptable:
         // 1) floppyImagePath
         // 2) newFloppyImagePath
         // 3) hostDevice
         if (cnt > 1) {
            throw new ParameterBindingException(Strings.Core_NewFloppyDrive_TryValidateParameterList_IncompatibleParameters);
         }
         
         return true;
      }
      
      #endregion
      
      #region Visible methods
      
      protected override string CmdletName
		{
			 get { return "New-FloppyDrive"; }
		}

		protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
		{
			List<TaskInterop> resultList = new List<TaskInterop>();
			List<VirtualMachineInterop> vmList;
			List<NamedObject> namedMoList;
         string actionText;
			
         using (new ErrorCallbackScope(new CustomErrorCallback(new ErrorHandler(ErrorCallback))))
         {
            // A null input list becomes an empty one, so the loop below is skipped and the result
            // is empty.
            vmList = CommonUtil.DowncastList<VIObjectCoreInterop, VirtualMachineInterop>(
               CommonUtil.NullToDefault<List<VIObjectCoreInterop>>(moList));
            
            namedMoList = CommonUtil.UpcastList<VirtualMachineInterop, NamedObject>(
               CommonUtil.NullToDefault<List<VirtualMachineInterop>>(vmList));
               
            // The action text shows the existing image path and host device but not
            // NewFloppyImagePath, so a new image request does not appear in the confirmation
            // prompt.
            actionText = string.Format(
               ResourceHelper.ResourceService.GetString("Core_NewFloppyDrive_DoWork_ActionMessage"),
               FormattingHelper.NamesToString(namedMoList),
               _floppyImagePath,
               _hostDevice,
               _startConnected);

            // One prompt covers all the machines; a refusal or a WhatIf run returns an empty list.
            if (ShouldProcess(actionText, actionText, actionText))
            {
               foreach (var vm in vmList)
               {
                  // Errors are handled per machine, so later machines are still processed after
                  // one fails.
                  try
                  {
                     // All three backing sources are passed on; validation has already made sure
                     // at most one of them is set.
                     resultList.Add(client.VirtualDeviceService.NewVirtualFloppyDrive(
                        vm,
                        _floppyImagePath,
                        _newFloppyImagePath,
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
