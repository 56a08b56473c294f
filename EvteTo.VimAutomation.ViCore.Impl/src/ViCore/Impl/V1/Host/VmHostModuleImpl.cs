/*
 * Holds a snapshot of one module on a host, made of its name and its options string. The
 * constructor builds the Uid under the host Uid and takes the host object from
 * MoServiceImpl.CreateSmartLazyMo using only that host Uid. The client is not kept, so Client and
 * the obsolete Server are later resolved from the stored connection id through the global client
 * manager. The obsolete ServerId and Server write a warning on every read.
 */
using System;
using System.Diagnostics;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{
   public class VmHostModuleImpl : VersionedObjectImpl, VmHostModuleInterop
   {
      #region Private members
      
      private readonly string _connectionId;
      private readonly string _name;
      private readonly string _options;
      private readonly string _uid;
      private VMHost _vmHost;
      #endregion

      #region Public properties
      /// <summary>
      /// The host server id
      /// </summary>
      [Obsolete("Use VMHost instead")]
      public String ServerId
      {
         [DebuggerStepThrough]
         get
         {
             // The warning is written on every read, and the connection id is returned in place of
             // a server id.
             MessageHelper.WriteObsoleteWarning(Strings.Client20_VmHostModuleImpl_ServerId_Obsolete, true);
             return _connectionId;
         }
      }


      /// <summary>
      /// The host server
      /// </summary>
      [Obsolete("Use VMHost instead")]
      public VIServer Server
      {
          get
          {
              MessageHelper.WriteObsoleteWarning(Strings.Client20_VmHostModuleImpl_Server_Obsolete, true);
              // The server is looked up by connection id on each read, so it follows the manager's
              // current entry for that connection.
              return ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(_connectionId);
          }
      }

      /// <summary>
      /// the module name.
      /// </summary>
      public string Name
      {
         [DebuggerStepThrough]
         get { return _name; }
      }

      /// <summary>
      /// the module options.
      /// </summary>
      public string Options
      {
         [DebuggerStepThrough]
         get { return _options; }
      }

      /// <summary>
      /// Because no client field exists, this lookup by connection id is the only way back to a
      /// client.
      /// </summary>
      VIAutomation VIObjectCoreInterop.Client
      {
         [DebuggerStepThrough]
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      public String Uid
      {
         [DebuggerStepThrough]
         get { return _uid; }
      }
      #endregion
      /// <summary>
      /// This returns the object set in the constructor, and no lookup happens here.
      /// </summary>
      public VMHost VMHost
      {
         [DebuggerStepThrough]
         get { return _vmHost; }
      }
      #region Internal constructor

      /// <summary>
      /// The client is used only during construction and must not be null.
      /// </summary>
      internal VmHostModuleImpl(string vmHostId, string name, string options, VIAutomation client)
      {
         _connectionId = client.ConnectionId;
         _name = name;
         _options = options;
         _uid = DistinguishedName.AppendRdn(_connectionId, "VmHostModule", _name);
         var vmHostUid = DistinguishedName.AppendRdn(client.ConnectionId, "VMHost", vmHostId);
         // The final Uid nests the module name under connection, then VMHost, then VmHostModule.
         // Modules with the same name on different hosts therefore get distinct Uids.
         _uid = DistinguishedName.AppendRdn(vmHostUid, "VmHostModule", _name);
         // Only the host Uid is passed, so this object is built from the identifier alone.
         _vmHost = MoServiceImpl.CreateSmartLazyMo<VMHostInterop>(vmHostUid);
      }

      #endregion

      public override string ToString()
      {
         // The module name is used as the display text.
         return Name;
      }
   }
}
