/*
 * Implements the Remove-Inventory cmdlet, which takes inventory items of several kinds through a
 * single Item parameter. The members here make no removal call themselves; they describe the
 * input. GetMoListFromCmdletParameter supplies the item list and AffectedObjectTypes names the
 * types involved. ConnectionListFromParameter turns the Server values into connections, and
 * ShouldRunAsync reports the RunAsync switch.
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
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

   [Cmdlet(VerbsCommon.Remove, "Inventory", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveInventory : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      public RemoveInventory()
      {
         // The inherited _opName is read from a resource key, as in the other removal cmdlets.
         this._opName = ResourceHelper.ResourceService.GetString("Core_RemoveInventory_OperationName");
      }

      #region Parameters

      /// <summary>
      /// The argument transformation accepts eight item types, from Folder through VApp, and is
      /// marked Critical. Unlike RemoveFolder, ProviderContext sets SearchUp to false but names no
      /// AcceptableType.
      /// </summary>
      [Parameter(Position = 0,
                 ValueFromPipeline = true)]
      [ObnArgumentTransformation(
            new Type[] {
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder),
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter),
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster),
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool),
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost),

               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine),
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Template),
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VApp)
            },
            Critical = true)]
      [ProviderContext(SearchUp = false)]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory=true)]
      public EvteTo.VimAutomation.ViCore.Types.V1.Inventory.InventoryItem[] Item
      {
         get
         {
            return _item;
         }
         set
         {
            _item = value;
         }
      }

      /// <summary>
      /// The setter stores the switch in a bool through SwitchParameter's implicit conversion, so
      /// ShouldRunAsync reads it as a plain flag.
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      /// <summary>
      /// Gets a flag specifying whether asynchronous execution of the
      /// Web service method is requested.
      /// </summary>
      protected override bool ShouldRunAsync { get { return _runAsync; } } 
      private bool _runAsync;

      /// <summary>
      /// Within this class, only ConnectionListFromParameter reads this value.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.VIServer) },
         Critical = true)]
      public EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] Server
      {
         get
         {
            return this._server;
         }
         set
         {
            this._server = value;
         }
      }
      private EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] _server;

      #endregion Parameters

      /// <summary>
      /// Starts as DefaultInventoryItemValue.ArrayInstance rather than null, so the Item getter has
      /// an array to return before binding.
      /// </summary>
      private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.InventoryItem[] _item = DefaultInventoryItemValue.ArrayInstance;

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // Seven types are listed, and a new array is built on every read.
            return new Type[] { 
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine),
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Template),
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost),
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster),
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter),
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder),
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool),
            };
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The converted items are copied to an array, which fits the IList of the base interop
         // type through array covariance. isServerParameterObnOnly is false here, as in
         // RemoveSnapshot, while RemoveFolder and RemoveResourcePool set it true.
         moList = MoHelper.ConvertToVersion<InventoryItemInterop>(this.Item).ToArray();
         parameterName = "Item";
         isServerParameterObnOnly = false;
      }

      public override List<EvteTo.VimAutomation.Sdk.Types.V1.VIConnection> ConnectionListFromParameter
      {
         get
         {
            // Passes the bound Server array to the inherited GetConnectionListFromParameter. That
            // array is null when -Server was not given.
            return GetConnectionListFromParameter(Server);
         }
      }
   }
}
