using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Creates a new virtual machine folder.</para>
   /// </summary>
   /// <remarks>
   /// <para type="description">Creates a new virtual machine folder.</para>
   /// </remarks>
   [Cmdlet(VerbsCommon.New, "Folder", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Low)]
   public class NewFolder : BaseCmdlet
   {
      #region Parameter Properties
      /// <summary>Name of the new virtual machine folder</summary>
      /// <remarks>
      /// <para type="description">
      /// The name must be unique in parent folder
      /// </para>
      /// </remarks>
      [Parameter(Position = 0, ValueFromPipeline = false, Mandatory = true)]
      public string Name
      {
         get
         {
            return _name;
         }
         set
         {
            _name = value;
         }
      }

      /// <summary>Parent folder</summary>
      /// <remarks>
      /// <para type="description">
      /// Parent could be either datacenter or folder
      /// </para>
      /// </remarks>
      [ProviderContext(SearchUp = false)]
      [ViParameter(Mandatory = true)]
      [Parameter(Position = 1, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(Datacenter), typeof(Folder), Critical = true)]
      public VIContainer Location
      {
         get
         {
            return _location;
         }
         set
         {
            _location = value;
         }
      }
      /// <summary>
      /// Unless Location is bound, it holds a default container value rather than null.
      /// </summary>
      private VIContainer _location = DefaultContainerValue.Instance;

      /// <summary>
      /// Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is given to this parameter, 
      /// the command runs on the default servers. For more information about default servers and their role, see the 
      /// description of the Connect-VIServer cmdlet.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      #endregion

      #region Overriden Method
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Location is the single parent object, so DoWork always works with moList[0].
         moList = new VIObjectCoreInterop[] { Location.ConvertToVersion<VIObjectCoreInterop>() };
         parameterName = "Location";
         // Unlike New-DrsRule, -Server here is not limited to resolving names.
         isServerParameterObnOnly = false;
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            return GetConnectionListFromParameter(Server);
         }
      }

      protected override Type[] AffectedObjectTypes
      {
         // Declaring Folder lets the base cmdlet treat the new object as a folder.
         get { return new Type[] { typeof(Folder) }; }
      }
      #endregion

      public NewFolder()
      {
         // _opName is read once here and used as the action text in ShouldProcess.
         _opName = ResourceHelper.ResourceService.GetString("Core_NewFolder_Ctor_OperationName");
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         try
         {
            // The folder is created through the client that owns the parent, not the client passed
            // in.
            if (ShouldProcess(Location.Name + " folder", _opName))
            {
               Folder folder = moList[0].Client.InventoryService.NewFolder((VIContainerInterop)moList[0], Name);
               if (folder != null)
               {
                  // The new folder is written directly. The method returns null, so no tasks are
                  // handed back to the base class.
                  WriteObject(folder);
               }
            }
         }
         catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException exception)
         {
            // A parent that no longer exists only fails this record. An invalid name becomes a
            // distributed terminating error, and every other VimException is rethrown unchanged.
            if (exception is ManagedObjectNotFound)
            {
               _messageHelper.WriteNonTerminatingError(exception);
            }
            else if (exception is InvalidName)
            {
               throw MakeDistributedTerminatingError(exception);
            }
            else
               throw;
         }
         return null;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // The parent is checked as a datacenter or folder before DoWork runs. Any rejection comes
         // from the helper, because the return value is always true.
         SharedParameterHelper.TryValidateFolderParentContainer(
            _location.ConvertToVersion<VIContainerInterop>()
         );
         return true;
      }

      private string _name;
      private VIServer[] _server;
   }
}
