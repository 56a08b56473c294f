using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   /// <summary>
   /// Abstract base type for cmdlets that work on VmGuest.
   /// </summary>
   public abstract class VmGuestCmdletBase : BaseCmdlet
   {
      #region Cmdlet parameters        
      /// <summary>
      /// These names split the parameters into sets: a VMGuest set and a VM set, where Server is
      /// allowed only with VM.
      /// </summary>
      protected const string VM_PARAMETER_SET_NAME = "Vm";
      protected const string VM_GUEST_PARAMETER_SET_NAME = "VMGuest";

      [Parameter(ValueFromPipeline = true, ParameterSetName = VM_GUEST_PARAMETER_SET_NAME,
         Position = 0)]
      [ValidateNotNullOrEmpty]
      public VMGuest[] Guest
      {
         get;
         set;
      }

      [Parameter(ValueFromPipeline = true, ParameterSetName = VM_PARAMETER_SET_NAME,
         Position = 0)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VirtualMachine))]
      public VirtualMachine[] VM
      {
         get;
         set;
      }

      [Parameter(ParameterSetName=VM_PARAMETER_SET_NAME, Position=1)]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get;
         set;
      }

      #endregion

      /// <summary>
      /// This is the method that will be called when this cmdlet is ready to perform a unit
      /// of work. This function should be overridden by any subclass, taking the target
      /// object that the command should work on and perform the appropriate function on
      /// it, returning a Task if the command is long-running.
      /// </summary>
      /// <param name="vmUid">The uid of the virtual machine to operate on.</param>
      /// <returns>A task result if the command started a task.</returns>
      protected abstract TaskInterop ExecuteCmdlet(string vmUid);


      #region Overrides

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The guest list wins when given; VM is required only when no guests are present, and
         // having neither stops the pipeline.
         if (null == Guest || 0 == Guest.Length)
         {
            if (null == VM || 0 == VM.Length)
            {
               VimException vie = new VimException("Core_VmGuestCmdletBase_GetMoListFromCmdletParameter_InvalidArgument",
                                                   ErrorCategory.InvalidArgument,
                                                   Strings.Core_VmGuestCmdletBase_GetMoListFromCmdletParameter_InvalidArgument,
                                                   VimExceptionSeverity.Minor,
                                                   null,
                                                   null,
                                                   Strings.Core_VmGuestCmdletBase_GetMoListFromCmdletParameter_RecommandedAction,
                                                   null);
               throw ExceptionHelper.MakeDistributedTerminatingError(vie);
            }
         }

         // A non-null Guest is chosen even when empty; that case passes the check above only if VM
         // holds items, and then the empty guest list is still converted.
         if (null != Guest)
         {
            moList = MoHelper.ConvertToVersion<VMGuestInterop>(this.Guest).ToArray();
            parameterName = "Guest";
         }
         else
         {
            moList = MoHelper.ConvertToVersion<VirtualMachineInterop>(this.VM).ToArray();
            parameterName = "VM";
         }
         // The server parameter is not limited to object-by-name use for guest cmdlets.
         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return new Type[] { typeof(VirtualMachine) };
         }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         List<TaskInterop> tasks = new List<TaskInterop>();

         // Do nothing if moList is null for now, ObnCmdlet and the base cmdlet do not support task cmdlet
         // running against all inventory now, let that case be bypassed.
         if (null != moList)
         {
            // Each item becomes a virtual machine uid; for a guest the parent VirtualMachine DN is
            // taken from the guest's uid.
            foreach (VersionedObjectInterop versionedVMGuest in moList)
            {
               string tgt = null;
               // If the object is neither type, tgt stays null and vmName empty, and ExecuteCmdlet
               // receives null.
               var vmName = "";
               //get DN
               VIObjectCoreInterop vmGuestObj = versionedVMGuest.ConvertToVersion<VIObjectCoreInterop>();

               if (vmGuestObj.IsConvertableTo(typeof(VirtualMachine)))
               {
                  tgt = ((VirtualMachine)vmGuestObj).Uid;
                  vmName = ((VirtualMachine)vmGuestObj).Name;
               }
               else if (vmGuestObj.IsConvertableTo(typeof(VMGuest)))
               {
                  tgt = DistinguishedName.GetParentDn(((VMGuest)vmGuestObj).Uid, "VirtualMachine");
                  vmName = ((VMGuest)vmGuestObj).VmName;
               }

               string target = String.Format(Strings.Core_VmGuestCmdletBase_DoWork_ActionMessage, _opName, vmName);
               string action = Strings.Core_VmGuestCmdletBase_DoWork_ActionCaption;
               // The same text is used as verbose description and warning, with a shared caption
               // for the prompt.
               if (ShouldProcess(target, target, action))
               {
                  try
                  {
                     TaskInterop task = ExecuteCmdlet(tgt);
                     if (null != task)
                     {
                        // Null means the work finished synchronously, so only real tasks are kept
                        // for waiting.
                        tasks.Add(task);
                     }
                  }
                  catch (VimException ex)
                  {
                     // Each failure is reported per machine and the loop goes on to the next one.
                     VimException specificException = CreateVmSpecificException(_opName, vmName, ex);
                     _messageHelper.WriteNonTerminatingError(specificException);
                  }
                  catch (Exception ex)
                  {
                     // This exception type can result from user mistake, so we don't want to abort the whole CmdLet due to it.
                     // Write non terminating error and continue with the next object on the pipeline.
                     MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
                  }
               }
            }
         }
         return tasks;
      }

      // We wrap exceptions to indicate which VM had the problem while completing the cmdlet task
      public static VimException CreateVmSpecificException(string operationName, string vmName, VimException ex)
      {
         // Only the message changes, adding the operation and machine name; id, category,
         // severity, target, inner exception and action are copied over.
         string newMessage = string.Format(
            Strings.Core_VmGuestCmdletBase_CreateVmSpecificException_VmSpecificErrorMessage, operationName, vmName, ex.Message);
         VimException result = new VimException(ex.ErrorId, ex.ErrorCategory, newMessage, ex.Severity, ex.TargetObject,
                                                ex.InnerException, ex.RecommendedAction, ex.ConnectionId);
         return result;
      }

      #endregion
   }
}
