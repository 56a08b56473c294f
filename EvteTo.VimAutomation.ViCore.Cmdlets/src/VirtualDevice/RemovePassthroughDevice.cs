/*
 * Removes passthrough devices from their parent host through the device service. A validation hook
 * writes a non-terminating error for each device with no VMId and then replaces the parameter
 * array with the devices that remain. GetMoListFromCmdletParameter builds the object list from the
 * same field. DoWork confirms each device through ShouldProcess at high impact and calls the
 * service once per device. Per-device failures are written as non-terminating errors, and DoWork
 * returns an empty task list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   /// <summary>
   /// <para type="synopsis">Removes or delists a PassThrough device from its parent VMHost.</para>
   /// <para type="description">The Remove-PassthroughDevice cmdlet removes or delists a PassThroughDevice object from its parent VMHost. 
   /// To remove one PassThrough device, call Remove-PassthroughDevice and pipe the PassThrough object that you want to remove to the 
   /// cmdlet, or use 
   /// the pipeline operator to pipe PassThrough objects you want to remove to the cmdlet. To get a reference(s) to specific PassThrough
   /// device(s), call Get-PassthroughDevice.</para>
   /// </summary>

   [Cmdlet(VerbsCommon.Remove, "PassthroughDevice", ConfirmImpact = ConfirmImpact.High,
       SupportsShouldProcess = true)]
   public class RemovePassthroughDevice : BaseCmdlet
   {

      /// <summary>
      /// Rewritten during validation, so after the hook it may hold fewer devices than were bound.
      /// </summary>
      private PassThroughDevice[] _passthroughDevice;

      /// <summary>
      ///    <para type="description">Specifies the object to be removed.</para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(ValueFromPipeline = true, Position = 0, Mandatory = true)]
      public PassThroughDevice[] PassthroughDevice
      {
         get { return _passthroughDevice; }
         set { _passthroughDevice = value; }
      }

      protected override System.Type[] AffectedObjectTypes
      {
         get
         {
            // Reports no affected object types for this cmdlet.
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_passthroughDevice);
         parameterName = "PassThroughDevice";
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// For example, [a with VMId, b with empty VMId] writes one error for b and leaves [a]. If
      /// every device is rejected, the field becomes an empty array. The method returns true in
      /// every case, so processing is not stopped.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         if (_passthroughDevice != null)
         {
            List<PassThroughDevice> validParams = new List<PassThroughDevice>();
            foreach (PassThroughDevice param in _passthroughDevice)
            {
               // The cast requires every PassThroughDevice to be a PassThroughDeviceInterop.
               PassThroughDeviceInterop validParam = (PassThroughDeviceInterop)param;
               if (string.IsNullOrEmpty(validParam.VMId))
               {
                  _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException(
                     "Core_RemovePassthroughDevice_TryValidateParameterList_OnProcessRecord_InvalidPassthroughDevice", 
                     ErrorCategory.InvalidArgument, validParam, null, typeof(ViError), 
                     ResourceHelper.ResourceService, null, validParam.Name));

               } else { 
                  validParams.Add(validParam);
               }
            }
            _passthroughDevice = validParams.ToArray();         
         }
         return true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string removePassThroughActionName = Strings.Core_RemovePassthroughDevice_DoWork_ActionCaption;         
         string passThroughDeviceName;
         foreach (PassThroughDeviceInterop passThroughDevice in moList)
         {
            // The message embeds the device name and serves as both the verbose description and
            // the warning text in the call below.
            passThroughDeviceName = string.Format(Strings.Core_RemovePassthroughDevice_DoWork_ActionMessage, passThroughDevice.Name);
            // Uses the three-argument ShouldProcess overload: verbose description, verbose warning
            // and caption.
            if (base.ShouldProcess(passThroughDeviceName, passThroughDeviceName, 
               removePassThroughActionName))
            {
               try
               {
                  // Any result of the call is not used; the removal is not tracked as a task.
                  client.VirtualDeviceService.RemovePassthroughDevice(passThroughDevice);

               }
               catch (VimException vimException)
               {
                  // A failure on one device is written as non-terminating, so the loop goes on
                  // with the next device.
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
               catch (Exception exception)
               {
                  MessageHelper.WriteNonTerminatingError(exception, client.ConnectionId);
               }

               
            }
         }

         // Always returns an empty list, since no tasks were collected.
         return new List<TaskInterop>();

      }
   }
}
