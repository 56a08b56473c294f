/*
 * Describes when a VM in a vApp starts and stops: its order group, its start and stop actions and
 * their delays. The Uid is built once, at construction, from the connection id and an id made of
 * the vApp and VM names, and is not loaded lazily. The VM itself may be filled in later: the VM
 * getter looks it up by the id held in its href while reported errors are skipped. Client is
 * resolved from the stored connection id each time it is used.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using EvteTo.VimAutomation.Cloud.Impl.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;

namespace EvteTo.VimAutomation.Cloud.Impl.V1 {
   /// <summary>
   /// Specific implementation of the CIVappStartRule class. 
   /// ConnectionId and Uid are extracted from the client and name directly, instead of relying on lazy initialization
   /// </summary>
   internal class CIVAppStartRuleImpl : 
      CIVAppStartRuleInterop {
      private string _vmHref;
      private CIVM _VM;
      private readonly string _uid;
      private string _connectionId;
      private string _id;

      public CIVAppStartRuleImpl(CIClient client, string vmName, CIVM vm, string vmHref, ushort group,
                                 CIVMStartAction startAction, ushort startDelaySecs, CIVMStopAction stopAction, ushort stopDelaySecs, CIVApp vApp) {
         // Example: vApp "web" and VM "db01" give the id "web-db01"; vApp.Name is read here, so
         // vApp must not be null.
         _id = string.Format("{0}-{1}", vApp.Name, vmName);
         VMName = vmName;
         _connectionId = client.ConnectionId;
         Group = group;
         StartAction = startAction;
         StartDelaySeconds = startDelaySecs;
         StopAction = stopAction;
         StopDelaySeconds = stopDelaySecs;
         VApp = vApp;
         _VM = vm;
         _vmHref = vmHref;
         _uid = DistinguishedName.AppendRdn(client.ConnectionId, "CIVAppStartRule", _id);
      }

      #region Implementation of CIVAppStartRule

      public string VMName { get; set; }

      public CIVM VM {
         get {
            // A null VM is looked up on each access until a lookup returns one.
            if (_VM == null) {
               InitializeVM();
            }

            return _VM;
         }
      }

      public ushort Group { get; set; }

      public CIVMStartAction StartAction { get; set; }

      public ushort StartDelaySeconds { get; set; }

      public CIVMStopAction StopAction { get; set; }

      public ushort StopDelaySeconds { get; set; }

      public CIVApp VApp { get; set; }

      #endregion Implementation of CIVAppStartRule

      #region Implementation of CIObjectCore

      string VIObjectCore.Uid {
         get { return _uid; }
      }

      public CIClient Client {
         // The client is looked up on every call rather than stored, so only the connection id is
         // kept.
         get { return CIServiceFactory.CICoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      #endregion

      private void InitializeVM() {
         try {
            // Inside this scope, errors reported during the lookup go to SkipErrorCallback, which
            // returns true for each one, so they are skipped.
            using (new ErrorCallbackScope(new SkipErrorCallback())) {
               var vmList = Client.VMService.GetCloudVM(new[] { IdUtil.GetIdFromUrl(_vmHref, CIVMImpl.ApiTypeInfo.IdTypeName) });
               // Only the first VM returned is kept, and an empty result leaves _VM null.
               foreach (var vm in vmList) {
                  _VM = vm;
                  break;
               }
            }
         }
         catch (CIException ex) {
            // A CIException from the lookup is handed to the shared handler for lazily loaded
            // objects instead of leaving the getter directly.
            ExceptionUtil.HandleAccessViolationExeptionInLazyInitializedIObjects(ex);
         }
      }

      #region Implementation of VersionedObjectInterop

      public T ConvertToVersion<T>() {
         // Returns this same instance, and the cast throws InvalidCastException if the instance
         // does not implement T.
         return (T)(object)this;
      }

      public bool IsConvertableTo(Type type) {
         return type.IsInstanceOfType(this);
      }

      #endregion

      /// <summary>
      /// Callback that always returns true for skipping the exception.
      /// </summary>
      private class SkipErrorCallback : ErrorCallback {
         #region Implementation of ErrorCallback

         public bool ProcessError(VimException ex) {
            return true;
         }

         #endregion
      }
   }
}
