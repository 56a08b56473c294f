using System;
using System.Reflection;
using System.Diagnostics;

using EvteTo.Vim;

using EvteTo.VimAutomation.Types;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;

using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Basic implementation of a PowerShell managed object that represents a VI server
   /// object such as a virtual machine, host, cluster, etc.
   /// </summary>
   public class VIObjectImpl
      : Sdk.Util10.VIObjectImpl, VIObjectInterop
   {
      #region Constructors

      /// <summary>
      /// Initializes an instance of the VIObjectImpl class with the specified
      /// MoRef, name, distinguishedName key, and VIServer
      /// </summary>
      /// <param name="moRef">The managed object reference</param>
      /// <param name="name">The name of the object</param>
      internal VIObjectImpl(
         ManagedObjectReference moRef, 
         String name,
         String distinguishedNameKey,
         VIAutomation client)
         : base(InteropHelper.ConvertToStringId(moRef), name, distinguishedNameKey, client != null ? client.ConnectionId : DistinguishedName.LocalRootDn)
      {
         // The reference is kept as given; the base class only stores its string form.
         _moRef = moRef;
      }

      /// <summary>
      /// Parses the string id back into a reference, so the id must be in the form
      /// InteropHelper.ConvertToMoRef accepts.
      /// </summary>
      internal VIObjectImpl(
         String id,
         String name,
         String distinguishedNameKey,
         VIAutomation client)
         : this(InteropHelper.ConvertToMoRef(id), name, distinguishedNameKey, client)
      { }

      #endregion

      #region VIObjectCoreInterop Members

      VIAutomation VIObjectCoreInterop.Client
      {
         [DebuggerStepThrough]
         get
         {
            // Looked up on every read rather than cached, so the object follows whatever client is
            // currently registered for its connection.
            return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId);
         }
      }

      internal ManagedObjectReference MoRef
      {
         [DebuggerStepThrough]
         get { return _moRef; }
      }

      #endregion

      #region Hidden methods

      protected VimClient VimClient
      {
         [DebuggerStepThrough]
         get
         {
            // The cast fails if the client registered for this connection is not a VimClient.
            return (VimClient)ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId);
         }
      }
      
      #endregion

      #region VersionedObjectInterop members

      T VersionedObjectInterop.ConvertToVersion<T>()
      {
         // Only the object itself is returned; this succeeds only when T is an interface this
         // instance already implements.
         return (T) (VersionedObjectInterop)this;
      }

      bool VersionedObjectInterop.IsConvertableTo(Type toType)
      {
         // True only for types this instance already is; no conversion to another version is
         // attempted.
         return toType.IsInstanceOfType(this);
      }

      #endregion

      #region Private members

      private readonly ManagedObjectReference _moRef;

      #endregion
   }
}
