/*
 * Base class for the custom-attribute cmdlets. It holds the name field that a derived cmdlet binds
 * through its own Name parameter, lists the inventory types these cmdlets affect, and gives
 * derived cmdlets a check that rejects blank names.
 */
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using System;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   public abstract class AnnotationCmdletBase : BaseCmdlet  
   {
      #region parameter property

      /// <summary>
      /// Shared with derived cmdlets, which assign it through their Name parameter;
      /// ValidateInputParameters calls Trim on it, so it must be set before that call.
      /// </summary>
      protected string _name;


      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // A new array is built on every read, so callers may not rely on getting the same
            // instance twice.
            return new Type[]
            {
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine),
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool),
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder),
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost),
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster),
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter),
            };
         }
      }
      #endregion
      #region Common Function

      protected void ValidateInputParameters()
      {
         // Trim turns a whitespace-only name such as "   " into an empty string, so that name is
         // rejected here even though it is not empty.
         if (_name.Trim() == string.Empty)
         {
            // This is a terminating error, so it stops the cmdlet rather than skipping one item.
            throw Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError(Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Core_AnnotationCmdletBase_ValidateInputParameters_InvalidName",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
               null, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
               ResourceHelper.ResourceService, null));
         }
      }

      #endregion
   }
}
