/*
 * Represents one named element of an EsxCli tree on a given connection. Its uid is built by
 * appending an "EsxCliElement" RDN to the owning EsxCli uid. Help lookups and InvokeMethod resolve
 * the VimClient from the connection id on each call and fetch that client's
 * DynamicTypeManagerService. They then read the "EsxCli" RDN value back out of the uid to tell the
 * service which EsxCli instance to act on. Help is looked up by the full name, while operations
 * are invoked by the id.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxCli;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxCli;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxCli
{
   #region EsxCliElementImpl

   public class EsxCliElementImpl : EsxCliElementInterop
   {
      #region Private members

      private readonly string _id;
      private readonly string _name;
      private readonly string _fullName;
      private readonly string _connectionId;
      /// <summary>
      /// Distinguished name of this element. Both the help calls and InvokeMethod extract the
      /// owning EsxCli id from it.
      /// </summary>
      private readonly string _uid;	  
      #endregion Private members

      #region Constructors

      internal EsxCliElementImpl(string id, string name, string fullName, string connectionId, string esxCliUid)
      {
         _id = id;
         _name = name;
         _fullName = fullName;
         _connectionId = connectionId;
         // The help calls and InvokeMethod read the "EsxCli" RDN back from this uid, so esxCliUid
         // is expected to carry one, as EsxCliImpl.Uid does.
         _uid = DistinguishedName.AppendRdn(esxCliUid, "EsxCliElement", id);
      }
      #endregion Constructors
                   
      #region Public properties
      public string Id 
      {
         [DebuggerStepThrough]
         get { return _id; }
      }

      public string Name
      {
         [DebuggerStepThrough]
         get { return _name; }
      }

      public string FullName
      {
         [DebuggerStepThrough]
         get { return _fullName; }
      }


      public string Uid
      {
         [DebuggerStepThrough]
         get { return _uid; }
      }
      #endregion

      #region Public methods

      /// <summary>
      /// Returns help for the element as a whole, keyed by the EsxCli id and this element's full
      /// name rather than its id.
      /// </summary>
      public EsxCliHelp help()
      {
         DynamicTypeManagerServiceImpl dynamicTypeManagerService = (DynamicTypeManagerServiceImpl)
            ViCoreServiceFactory.ViCoreService.GetClientService(VimClient, typeof(DynamicTypeManagerService));
         return dynamicTypeManagerService.Help(DistinguishedName.GetRdnValue(_uid, "EsxCli"), _fullName);
      }

      /// <summary>
      /// Same lookup as help(), narrowed to a single method of this element by its name.
      /// </summary>
      public Types.V1.EsxCli.EsxCliMethodHelp help(string methodName)
      {
         DynamicTypeManagerServiceImpl dynamicTypeManagerService = (DynamicTypeManagerServiceImpl)
            ViCoreServiceFactory.ViCoreService.GetClientService(VimClient, typeof(DynamicTypeManagerService));

         return dynamicTypeManagerService.Help(DistinguishedName.GetRdnValue(_uid, "EsxCli"), _fullName, methodName);
      }
      #endregion Public methods

      #region Protected methods

      /// <summary>
      /// Looked up from the client manager on every access with no caching, so it follows whatever
      /// client currently owns the connection id. The cast assumes that client is a VimClient.
      /// </summary>
      protected VimClient VimClient
      {
         [DebuggerStepThrough]
         get { return (VimClient)ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }
      #endregion

      #region Implementation of VIObjectCoreInterop

      /// <summary>
      /// Explicit interface form of the same lookup, returned without the VimClient cast.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop.Client
      {
         [DebuggerStepThrough]
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }
      #endregion Implementation of VIObjectCoreInterop

      #region Implementation of VersionedObjectInterop

      /// <summary>
      /// No conversion takes place: the object itself is returned. If this object does not
      /// implement T, the cast throws InvalidCastException.
      /// </summary>
      T EvteTo.VimAutomation.Sdk.Interop.VersionedObjectInterop.ConvertToVersion<T>()
      {
         return (T)(object)this;
      }

      /// <summary>
      /// Consistent with ConvertToVersion: true exactly when this instance is already assignable to
      /// the given type.
      /// </summary>
      Boolean EvteTo.VimAutomation.Sdk.Interop.VersionedObjectInterop.IsConvertableTo(Type type)
      {
         return type.IsInstanceOfType(this);
      }

      #endregion

      #region Overridden Object Methods

      /// <summary>
      /// Returns a string representation of this object.
      /// </summary>
      /// <returns>Name</returns>
      public override string ToString()
      {
         return _name;
      }

      #endregion

      /// <summary>
      /// Runs an operation on this element by its id, not its full name. The parameters argument
      /// may be null: EsxCliMethodInfoImpl.Invoke passes null when it receives no arguments.
      /// </summary>
      internal object InvokeMethod(string methodName, Dictionary<string, object> parameters)
      {
         DynamicTypeManagerServiceImpl dynamicTypeManagerService = (DynamicTypeManagerServiceImpl)
            ViCoreServiceFactory.ViCoreService.GetClientService(VimClient, typeof(DynamicTypeManagerService));
         return dynamicTypeManagerService.InvokeOperation(DistinguishedName.GetRdnValue(_uid, "EsxCli"), _id, methodName, parameters);
      }
   }
   #endregion EsxCliElementImpl
}
