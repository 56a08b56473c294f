/*
 * Implements the Remove-Folder cmdlet, which removes inventory folders after asking for
 * confirmation on each one. GetMoListFromCmdletParameter reports the bound Folder values,
 * converted to VIObjectCoreInterop, as the object list. DoWork receives an object list and a
 * client, downcasts the list to FolderInterop, filters it with
 * SharedParameterHelper.ExcludeChildInventoryItems and calls ShouldProcess before each removal.
 * The DeletePermanently switch picks the confirmation text and is also passed to
 * InventoryService.RemoveFolder. DoWork collects the tasks that call returns.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Text;
   using System.Management.Automation;
   using System.Collections.Generic;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

   /// <summary>
   /// SupportsShouldProcess enables -WhatIf and -Confirm. ConfirmImpact.High makes PowerShell
   /// prompt on each ShouldProcess call under the default $ConfirmPreference of High.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "Folder", SupportsShouldProcess=true, ConfirmImpact=ConfirmImpact.High)]
   public class RemoveFolder : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      public RemoveFolder()
      {
         // _opName is an inherited field, and its text comes from the resource key rather than a
         // literal.
         this._opName = ResourceHelper.ResourceService.GetString("Core_RemoveFolder_Ctor_OperationName");
      }

      /// <summary>
      /// Binds by position 0 or from the pipeline. ValidateNotNullOrEmpty rejects a null or empty
      /// array at binding, and the parameter is made mandatory through ViParameter rather than the
      /// Parameter attribute.
      /// </summary>
      [Parameter(Position=0, ValueFromPipeline=true)]
      [ValidateNotNullOrEmpty()]
      [ProviderContext(
            SearchUp = false,
            AcceptableType = typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder))]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformation(new Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder) })]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory=true)]
      public EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder[] Folder {
         get {
            return this._folder;
         }
         set {
            this._folder = value;
         }
      }
      /// <summary>
      /// Starts as DefaultFolderValue.ArrayInstance instead of null, so
      /// GetMoListFromCmdletParameter has an array to convert even when Folder was never bound.
      /// </summary>
      private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder[] _folder = DefaultFolderValue.ArrayInstance;

      /// <summary>
      /// -DeleteFromDisk binds to this same switch.
      /// </summary>
      [Alias("DeleteFromDisk")]
      [Parameter]
      public SwitchParameter DeletePermanently {
         get {
            return this._deletePermanently;
         }
         set {
            this._deletePermanently = value;
         }
      }
      private SwitchParameter _deletePermanently;

      [Parameter]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformation(new Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.VIServer) }, Critical = true)]
      public EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] Server {
         get {
            return this._server;
         }
         set {
            this._server = value;
         }
      }
      private EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] _server;

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Reports Folder as the parameter name and sets isServerParameterObnOnly to true, while
         // RemoveInventory sets it false.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(this._folder);
         parameterName = "Folder";
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes {
         get {
            return new Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder) };
         }
      }
      
      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // NullToDefault guards the downcast to FolderInterop against a null moList.
         var folders = CommonUtil.DowncastList<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop, FolderInterop>(
             CommonUtil.NullToDefault(moList));

         // Filtering runs once, before any prompt, so an item it drops is never offered to
         // ShouldProcess.
         folders = SharedParameterHelper.ExcludeChildInventoryItems(folders);

         var retTasks = new List<TaskInterop>();
         foreach (FolderInterop folder in folders)
         {
            string action = Strings.Core_RemoveFolder_ActionCaption;
            // With -DeletePermanently the permanent-deletion format string is used, otherwise the
            // plain one. In both cases the folder name fills the first placeholder.
            string message = string.Format(
                DeletePermanently.IsPresent
                    ? Strings.Core_RemoveFolder_ActionMessage_DeletePermanently
                    : Strings.Core_RemoveFolder_ActionMessage, folder.Name);

            // The same message serves as both the verbose description and the warning, and the
            // caption is the title. Declining, or running under -WhatIf, skips this folder and
            // adds no task.
            if (ShouldProcess(message, message, action))
            {
               try {
                  // The switch and ShouldRunAsync are forwarded unchanged, and the returned task
                  // is appended in folder order.
                  retTasks.Add(client.InventoryService.RemoveFolder(folder,
                                                                     DeletePermanently.IsPresent, 
                                                                     ShouldRunAsync));
               }
               catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException vimEx) {
                  // A VimException goes to the shared error service and the loop continues with
                  // the next folder. An exception of any other type leaves DoWork.
                  EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(vimEx);
               }
            }
         }
         // Holds one entry for each folder that was confirmed and whose removal call did not
         // throw. The list is empty if no folder got that far.
         return retTasks;
      }
   }
}
