/*
 * Implements the Remove-ResourcePool cmdlet by describing its input, with no removal call of its
 * own. The bound pools become the object list, ResourcePool is the only affected type, and the
 * Server parameter selects connections. DoWrite is overridden with an empty body, so no object
 * passed to it reaches the pipeline.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Text;
   using System.Management.Automation;
   using System.Collections.Generic;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

   /// <summary>
   /// This cmdlet removes any resource pool.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "ResourcePool", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveResourcePool : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      /// <summary>
      /// Has no initializer, so it stays null until ResourcePool is bound.
      /// </summary>
      private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool[] _resourcePool;
      private EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] _server;

      /// <summary>
      /// Gets or sets the resource pool that will be removed.
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ProviderContext(SearchUp = false, AcceptableType = typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool))]
      [ObnArgumentTransformation(new Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool) })]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory=true)]
      public EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool[] ResourcePool
      {
         get
         {
            return this._resourcePool;
         }
         set
         {
            this._resourcePool = value;
         }
      }

      /// <summary>
      /// Transformed to VIServer with the Critical flag set.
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

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Converts the pools directly and sets isServerParameterObnOnly to true, as RemoveFolder
         // does.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_resourcePool);
         parameterName = "ResourcePool";
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes {
         get {
            // A new one-element array is built on every read.
            return new Type[] { 
               typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool),
            };
         }
      }

      public RemoveResourcePool()
      {
         // The inherited _opName is read from a resource key.
         this._opName = ResourceHelper.ResourceService.GetString("Core_RemoveResourcePool_Ctor_OperationName");
      }

      /// <summary>
      /// Writes nothing for any object or connection id it receives.
      /// </summary>
      protected override void DoWrite(object obj, string connectionId)
      {
      }
   }
}
