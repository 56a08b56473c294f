using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Interop.V1;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;

using Inventory = EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using InventoryInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Removes a template from the inventory or deletes it from disk.</para>
   /// <para type="description">The Remove-Template cmdlet removes a template from the inventory, or optionally deletes it from disk.</para>
   /// </summary>
   /// <example>
   ///   <code>
   ///   C:\PS> Remove-Template Template1,Template3
   ///   </code>
   ///   <para>Removes both templates from the inventory, leaving the files on disk.</para>
   /// </example>
   ///  <example>
   ///   <code>
   ///   C:\PS> Remove-Template -Template Template2 -DeletePermanently
   ///   </code>
   ///   <para>Removes the template and deletes the files on disk.</para>
   /// </example>
   [Cmdlet(VerbsCommon.Remove, "Template", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveTemplate : ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Parameters

      /// <summary>
      /// Starts as DefaultTemplateValue.ArrayInstance rather than null. ViParameter(Mandatory =
      /// true) marks the parameter as required, not the Parameter attribute.
      /// </summary>
      private Inventory.Template[] _template = DefaultTemplateValue.ArrayInstance;
      
      /// <summary>
      /// <para type="description">Template to remove.</para>
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ProviderContext(SearchUp = false, AcceptableType = typeof(Inventory.Template))]
      [ObnArgumentTransformation(typeof(Inventory.Template))]
      [ViParameter(Mandatory = true)]
      public Inventory.Template[] Template
      {
         get { return _template; }
         set { _template = value; }
      }

      private bool _deletePermanently;

      /// <summary>
      /// Removes the template also from the disk.
      /// This will cause deletion of the template files!
      /// </summary>
      [Parameter]
      [Alias("DeleteFromDisk")]
      public SwitchParameter DeletePermanently
      {
         get { return _deletePermanently; }
         set
         {
            _deletePermanently = value;
            // _opName changes only when the switch is on. DoWork puts it into the confirmation
            // message for each template.
            if (_deletePermanently)
            {
               _opName = ResourceHelper.ResourceService.GetString("Core_RemoveTemplate_OperationName_DeleteFromDisk");
            }
         }
      }

      bool _runAsync;

      /// <summary>
      /// <para type="description">Run the command asynchronously and return immediately.
      /// The result of the execution can be queried through the dollar question (?) variable or through GetTask-related cmdlets</para>
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      /// <summary>
      /// Passed to VmService.RemoveTemplate as its async flag for every template.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      private ViCore.Types.V1.VIServer[] _server;

      /// <summary>
      /// <para type="description">The servers to target - if no server is specified, the command executes against all connected servers.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(ViCore.Types.V1.VIServer), Critical = true)]
      public ViCore.Types.V1.VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      #endregion

      protected override Type[] AffectedObjectTypes
      {
         get { return _AffectedObjectTypes; }
      }

      private static Type[] _AffectedObjectTypes = new[] { typeof(Inventory.Template) };

      public RemoveTemplate()
      {
         // The constructor runs before parameters are bound, so this default name is replaced when
         // -DeletePermanently sets the disk-deletion name.
         _opName = ResourceHelper.ResourceService.GetString("Core_RemoveTemplate_OperationName_RemoveFromInventory");
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out String parameterName, out Boolean isServerParameterObnOnly)
      {
         // Each entry is converted to TemplateInterop because DoWork casts every moList element to
         // that type.
         moList = MoHelper.ConvertToVersion<InventoryInterop.TemplateInterop>(_template).ToArray(); 
         parameterName = "Template";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         List<TaskInterop> outputList = new List<TaskInterop>();
         String actionMessageFormat = ResourceHelper.ResourceService.GetString("Core_RemoveTemplate_DoWork_ActionMessage");
         String caption = ResourceHelper.ResourceService.GetString("Core_RemoveTemplate_DoWork_ActionCaption");
         String actionMessage;

         // The typed foreach casts each element. A non-template entry would throw
         // InvalidCastException outside the try below.
         foreach (InventoryInterop.TemplateInterop template in moList)
         {
            actionMessage = string.Format(actionMessageFormat, _opName, template.Name);
            // Confirmation is asked for each template just before it is removed, so earlier
            // templates may already be gone when a later prompt is declined. With -WhatIf,
            // ShouldProcess returns false and nothing is removed.
            if (ShouldProcess(actionMessage, actionMessage, caption))
            {
               try
               {
                  outputList.Add(client.VmService.RemoveTemplate(template, DeletePermanently, ShouldRunAsync));
               }
               catch (VimException vEx)
               {
                  // A failure on one template becomes a non-terminating error, and the remaining
                  // templates are still processed.
                  _messageHelper.WriteNonTerminatingError(vEx);
               }
               catch (Exception ex)
               {
                  MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
               }
            }
         }
         return outputList;
      }

      protected override void DoWrite(Object obj, string connectionId)
      {
         // Do not write anything(connectionId unused) if it was no task
         var task = obj as TaskInterop;

         if (task != null)
            WriteObject(obj);
      }
   }
}
