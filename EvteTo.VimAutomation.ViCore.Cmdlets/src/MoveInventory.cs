/*
 * Declares the Move-Inventory cmdlet, which moves inventory items of several kinds into a
 * destination container, either synchronously or as tasks. DoWork receives the resolved objects
 * and asks for confirmation for each one. It starts a move through the inventory service. With
 * -RunAsync it collects the returned tasks. Otherwise it waits for each task and keeps the moved
 * item in _movedItemList. EndProcessingErrorHandled writes that list only at the end of the
 * pipeline. In synchronous mode, output therefore appears after every record is processed, not per
 * record.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Move,"Inventory",SupportsShouldProcess=true,ConfirmImpact=ConfirmImpact.Low)]
   public class MoveInventory : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {

		#region Parameters
		[Parameter(Position=0,ValueFromPipeline=true)]
		[ViParameter(Mandatory=true)]
	   [ObnArgumentTransformation(typeof(Folder), typeof(Datacenter), typeof(Cluster), typeof(ResourcePool),
	      typeof(VMHost), typeof(VirtualMachine), typeof(Template), typeof(VApp), Critical = true)]
	   [ProviderContext(SearchUp = false)]
	   public InventoryItem[ ] Item {
		  get {
			 return _item ;
		  }
		  set {
			 _item = value ;
		  }
	   }

		[Parameter(Position=1)]
		[ViParameter(Mandatory=true)]
		[Alias("Location")]
		[ObnArgumentTransformation(typeof(Folder), typeof(Datacenter), typeof(Cluster), typeof(ResourcePool),
                                   typeof(VMHost), typeof(VApp), Critical = true)]
		public VIContainer Destination {
			get {
				return _destination ;
			}
			set {
				_destination = value ;
			}
		}

		[Parameter]
		public SwitchParameter RunAsync {
			get {
				return _runAsync ;
			}
			set {
				_runAsync = value ;
			}
		}
		/// <summary>
		/// Read by DoWork both to choose the service call mode and to decide between returning
		/// tasks and waiting on them. It is read again in EndProcessingErrorHandled to decide
		/// whether any objects are written.
		/// </summary>
		protected override bool ShouldRunAsync {
		   get {
		      return _runAsync ;
		   }
		}
     
		[Parameter]
		[ObnArgumentTransformation(typeof(VIServer), Critical = true)]
		public VIServer[ ] Server {
			get {
				return _server ;
			}
			set {
				_server = value ;
			}
		}
     	#endregion
		#region Constructors
		public MoveInventory ()
		{
            _opName = ResourceHelper.ResourceService.GetString("Core_MoveInventory_OperationName");
		}
		#endregion

      #region Overridden Methods
      protected override System.Type[ ] AffectedObjectTypes
      {
		  get {
            return new System.Type[ ] {
                                          typeof(VirtualMachine), typeof(VMHost), typeof(Cluster), typeof(Datacenter),
                                          typeof(Folder), typeof(ResourcePool), typeof(VApp)
                                      } ;
		  }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                            out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = Item.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>() ;   
         parameterName = "Item" ;
         // Unlike the folder, resource pool and template cmdlets, this one reports the flag as
         // false.
         isServerParameterObnOnly = false ;
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         get 
         {
            return GetConnectionListFromParameter(Server) ;   
         }
      }

      /// <summary>
      /// In synchronous mode the returned list stays empty, because tasks are awaited here instead
      /// of added. Each element of moList is cast to InventoryItemInterop by the foreach, so an
      /// element of another type throws InvalidCastException.
      /// </summary>
      protected override List<TaskInterop> DoWork (VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
          var taskList = new List<TaskInterop>() ;
          string actionMsg = ResourceHelper.ResourceService.GetString("Core_MoveInventory_DoWork_ActionMessage");
          string actionCaption = ResourceHelper.ResourceService.GetString("Core_MoveInventory_DoWork_ActionCaption");

		  foreach (InventoryItemInterop subject in moList)
		  {
              // The runtime type name is shown with "Impl" removed. For example, an object of type
              // VirtualMachineImpl named "web01" is shown as VirtualMachine and web01 in the
              // formatted message.
              string msg = string.Format(actionMsg, _opName, subject.GetType().Name.Replace("Impl", ""), subject.Name);
              if (!ShouldProcess(msg, msg, actionCaption))
              {
                  continue;
              }

              try
              {
                  var invService = client.InventoryService;
                  // The destination is converted again on every iteration. ShouldRunAsync is
                  // passed through so the service knows which mode the caller is in.
                  TaskInterop task = invService.MoveInventory(subject, Destination.ConvertToVersion<VIContainerInterop>(), 
                                                              ShouldRunAsync);
                  if (ShouldRunAsync)
                  {
                      taskList.Add(task);
                  }
                  else
                  {
                      // The wait runs under a terminating error scope, so a failed task surfaces
                      // as an exception here. It is then handled by the catch clauses below, and
                      // the item is not added to _movedItemList.
                      using (ErrorCallbackScope.CreateTerminatingScope())
                      {
                          client.TaskService.WaitForTask(task, EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.ErrorReportingProgressCallback);
                      }
                      // Only reached after the wait succeeded, so the list holds items known to
                      // have moved, as the task read them back after the move.
                      _movedItemList.Add(task?.Result as InventoryItemInterop ?? (subject is ClusterInterop ? client.InventoryService.GetCluster(new[] { subject.Id }, null, null, true, null, null)[0] : subject));
                  }
              }
              catch (SdrsDisabledOnDatastoreClusterException) 
              {
                  // This exception is rethrown and leaves DoWork, which stops the loop over any
                  // remaining items. Other failures are reported per item, and the loop continues.
                  throw;
              }
              catch (VimException vimException)
              {                
                  // VIM errors go through the instance message helper. Any other exception goes
                  // through the static helper with the connection id of the client doing the work.
                  _messageHelper.WriteNonTerminatingError(vimException);
              }
              catch (Exception e)
              {
                  MessageHelper.WriteNonTerminatingError(e, client.ConnectionId);
              }
		  }
		  return taskList ;
      }
      /// <summary>
      /// Sealed, so derived cmdlets cannot change when moved items are written. The moved items are
      /// written before the base class finishes its own end processing.
      /// </summary>
      protected sealed override void EndProcessingErrorHandled ()
      {
         if (!ShouldRunAsync)
         {
            foreach (var subject in _movedItemList)
            {
               WriteObject(subject);   
            }
         }
         base.EndProcessingErrorHandled();
      }
      #endregion

		#region Private members
		private InventoryItem[ ] _item = DefaultInventoryItemValue.ArrayInstance ;
		private VIContainer _destination ;
		private bool _runAsync ;
		private VIServer[ ] _server ;
		/// <summary>
		/// Filled only in synchronous mode and only after a successful wait. It lives for the whole
		/// invocation, so it gathers items across all pipeline records.
		/// </summary>
		private readonly List<InventoryItemInterop> _movedItemList = new List<InventoryItemInterop>();
		#endregion
	}
}
