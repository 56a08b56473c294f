using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// Finds objects of one kind of server (ViCore, Cloud ...) by name or id for the core service.
   /// </summary>
   public interface ObjectInteropCoreServiceProvider
   {
      /// <summary>
      /// Objects of the given interface types whose names match (wildcards allowed) on the given
      /// connections, optionally only those related to the context objects.
      /// </summary>
      List<NamedObjectInterop> GetObn(IList<string> connectionIdList, IList<string> objectNameList,
         IList<Type> objectInterfaceTypeList, IList<object> contextList);

      VIObjectCore GetObjectById(string id);
   }

   /// <summary>
   /// Second version of the provider: a cache of looked-up objects and a named context relation.
   /// </summary>
   public interface ObjectInteropCoreServiceProvider2
   {
      void CreateObjectCache();

      void DestroyObjectCache();

      List<NamedObjectInterop> GetObn(IList<string> connectionIdList, IList<string> objectNameList,
         IList<Type> objectInterfaceTypeList, IList<object> contextList, string contextRelationName);
   }

   /// <summary>
   /// Marker of the providers that open and close connections of one kind of server.
   /// </summary>
   public interface ConnectionCoreServiceProvider
   {
   }
}
