using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;

using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>   
   /// The Set-Folder cmdlet changes the name of a vCenter Server system folder (a references to a
   /// folder-type managed object). The folder you rename can contain other folders
   /// or hosts or both.
   /// </summary>
   /// <example>
   ///   <code>PS C:\>Get-Inventory -Name "Folder-01" | Set-Folder -Name "Folder-05"</code>
   ///   <para>This command renames the specified folder.</para>
   /// </example>
   [Cmdlet("Set", "Folder", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class SetFolder : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Parameters

      /// <summary>
      /// Specifies the folder to be managed.
      /// </summary>
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(new Type[] { typeof(Folder) })]
      [Parameter(ValueFromPipeline = true)]
      [ProviderContext(SearchUp = false)]
      public Folder[] Folder
      {
         get { return _folder; }
         set { _folder = value; }
      }
      /// <summary>
      /// The default stands in until folders are bound. Because SearchUp is false, only the current
      /// provider location itself is used, not its parents.
      /// </summary>
      Folder[] _folder = DefaultFolderValue.ArrayInstance;

      /// <summary>
      /// Specifies the name by which to rename the managed folder, if only one is selected.
      /// </summary>
      [ValidateNotNull]
      [Parameter(Mandatory = true, Position = 0)]
      public string Name { get; set; }

      /// <summary>
      /// Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the
      /// default servers. For more information about default servers, see the description of Connect-VIServer.
      /// </summary>
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
      [Parameter]
      public VIServer[] Server
      {
         get
         {
            return _server;
         }

         set
         {
            _server = value;
         }
      }
      VIServer[] _server;

      #endregion    

      #region Cmdlet Implementation


      public SetFolder()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_SetFolder_Ctor_OperationName");
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The base class gets a fixed-size copy of the converted folders, and names passed for
         // Folder are resolved against Server.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(Folder).ToArray();
         parameterName = "Folder";
         isServerParameterObnOnly = true;
      }

      protected override System.Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(Folder) }; }
      }


      /// <summary>
      /// Allows a visitor to do work with concrete types without using conditional static cast.
      /// Specifically interested in Work Processing.
      /// </summary>
      protected override List<TaskInterop> DoWork(VimAutomation.ViCore.Interop.V1.VIAutomation client, List<VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         List<TaskInterop> result = new List<TaskInterop>();
         foreach (FolderInterop folder in moList)
         {
            // Each folder is confirmed separately. A skipped folder adds nothing to the result.
            if (ShouldProcess("folder " + folder.Name, _opName))
            {
               try
               {
                  // Every folder receives the same Name. When several folders are given, each is
                  // renamed to that one value.
                  result.Add(client.InventoryService.SetFolder(folder, this.Name, ShouldRunAsync));
               }
               catch (VimException e)
               {
                  // Server errors are reported as non-terminating, so one failed rename does not
                  // stop the rest.
                  _messageHelper.WriteNonTerminatingError(e);
               }
               catch (Exception ex)
               {
                  // Any other exception is reported with this client's connection id, and
                  // processing continues.
                  MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
               }
            }
         }
         return result;
      }
      #endregion
   }
}
