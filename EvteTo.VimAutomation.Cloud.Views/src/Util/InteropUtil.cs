/*
 * Resolves cloud references to vSphere objects into view objects from a connected vSphere server.
 * A cloud reference type string is mapped to a vSphere managed-object type, the referenced
 * VimServer is fetched once per href and cached, and the connected VI client is found by instance
 * UUID. GetViewByRef fetches one object by its managed-object reference, while GetViewByType lists
 * every object of that type and picks the one whose reference matches. Errors that are not already
 * a CloudException are wrapped in one.
 */
using System;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Cloud.Views.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.Cloud.Views.Util
{
   public class InteropUtil
   {
      public const string DATASTORE_REF_TYPE = "DATASTORE";
      public const string RESOURCE_POOL_REF_TYPE = "RESOURCE_POOL";
      public const string DV_PORTGROUP_REF_TYPE = "DV_PORTGROUP";
      public const string NETWORK_REF_TYPE = "NETWORK";
      public const string VIRTUAL_MACHINE = "VIRTUAL_MACHINE";
      public const string DV_SWITCH = "DV_SWITCH";
      /// <summary>
      /// Filled once in the static constructor; keys are cloud reference types and values are
      /// vSphere managed-object type names.
      /// </summary>
      private static readonly Dictionary<String, String> _cloudRefTypeToVimType;
      /// <summary>
      /// Keyed by VimServer href; entries are never removed, so a fetched VimServer is reused for
      /// every later lookup of the same href.
      /// </summary>
      private static readonly Dictionary<String, VimServer> _vimServerCache;

      public static IDictionary<string, String> CloudRefTypeToVimType
      {
         get { return _cloudRefTypeToVimType; }
      }

      static InteropUtil()
      {
         _vimServerCache = new Dictionary<string, VimServer>();

         _cloudRefTypeToVimType = new Dictionary<string, String>();
         _cloudRefTypeToVimType[RESOURCE_POOL_REF_TYPE] = "ResourcePool";
         _cloudRefTypeToVimType[DATASTORE_REF_TYPE] = "Datastore";
         // HOST and VIRTUAL_APP have no named constants but are still mapped.
         _cloudRefTypeToVimType["HOST"] = "HostSystem";
         _cloudRefTypeToVimType[VIRTUAL_MACHINE] = "VirtualMachine";
         _cloudRefTypeToVimType["VIRTUAL_APP"] = "VirtualApp";
         _cloudRefTypeToVimType[NETWORK_REF_TYPE] = "Network";
         _cloudRefTypeToVimType[DV_PORTGROUP_REF_TYPE] = "DistributedVirtualPortgroup";
         _cloudRefTypeToVimType[DV_SWITCH] = "DistributedVirtualSwitch";
      }

      public static ViewBase GetViewByRef(VimObjectRef reference, CloudClient client, String[] properties)
      {
         ViewBase view;
         try
         {
            VimServer vimServer = GetVimServer(reference.VimServerRef.Href, client);
            VIAutomation viClient = GetViClient(vimServer);

            ManagedObjectReference mor = new ManagedObjectReference();
            // An unmapped type, for example a VimObjectType of "FOLDER", raises a CloudException
            // before the object itself is requested.
            if (_cloudRefTypeToVimType.ContainsKey(reference.VimObjectType))
            {
               mor.Type = _cloudRefTypeToVimType[reference.VimObjectType];
            }
            else
            {
               throw new CloudException(String.Format(Strings.Views_InteropUtil_GetViewByRef_InvalidRefType,
                                                      reference.VimObjectType));
            }
            mor.Value = reference.MoRef;

            // The reference's string form is the identifier passed to GetViNetView, along with the
            // requested properties.
            view = viClient.MoService.GetViNetView<ViewBase>(mor.ToString(), properties);
         }
         catch (Exception e)
         {
            if (!(e is CloudException))
            {
               throw new CloudException(String.Format(Strings.Views_InteropUtil_GetViewByRef_Error,
                                                      reference.MoRef), null, e);
            }
            // A CloudException, including the unmapped-type error above and a missing client from
            // GetViClient, is rethrown unchanged; anything else is wrapped with the MoRef in its
            // message.
            throw;
         }
         return view;
      }

      public static ViewBase GetViewByType(VimObjectRef reference, CloudClient client, String[] properties)
      {
         ViewBase view = null;
         try
         {
            VimServer vimServer = GetVimServer(reference.VimServerRef.Href, client);
            VIAutomation viClient = GetViClient(vimServer);

            String vimObjType = null;
            if (_cloudRefTypeToVimType.ContainsKey(reference.VimObjectType))
            {
               vimObjType = _cloudRefTypeToVimType[reference.VimObjectType];
            }
            else
            {
               throw new CloudException(String.Format(Strings.Views_InteropUtil_GetViewByRef_InvalidRefType,
                                                      reference.VimObjectType));
            }
            // Every object of the type is retrieved, and the MoRef values are compared after
            // lowercasing. The method returns null when none matches, whereas GetViewByRef returns
            // whatever GetViNetView gives.
            IList<EntityViewBase> vimObjects = viClient.MoService.GetViNetEntityView(vimObjType, null, null,
                                                                                     properties);
            foreach (EntityViewBase viewBase in vimObjects)
            {
               if (viewBase.MoRef.Value.ToLower() == reference.MoRef.ToLower())
               {
                  view = viewBase;
                  break;
               }
            }
         }
         catch (Exception e)
         {
            if (!(e is CloudException))
            {
               throw new CloudException(String.Format(Strings.Views_InteropUtil_GetViewByRef_Error,
                                                      reference.MoRef), null, e);
            }
            throw;
         }
         return view;
      }

      public static VIAutomation GetViClient(VimServer server)
      {
         List<VIServerInterop> connectedServerList =
            ViCoreServiceFactory.ViCoreService.ClientManager.ConnectedServerList;
         VIAutomation client = null;
         foreach (VIServerInterop connectedServer in connectedServerList)
         {
            // Matches a connected server by InstanceUuid, ignoring case; the first match wins, and
            // no match raises a CloudException naming the server URL.
            if (connectedServer.InstanceUuid.Equals(server.Uuid, StringComparison.OrdinalIgnoreCase))
            {
               client = connectedServer.Client;
               break;
            }
         }
         if (client == null)
         {
            throw new CloudException(String.Format(Strings.Views_InteropUtil_GetViClient_ClientNotFound, server.Url));
         }
         return client;
      }

      private static VimServer GetVimServer(String href, CloudClient client)
      {
         // The first lookup for an href fetches the VimServer through the client; later calls
         // return the cached object without fetching it again.
         if (!_vimServerCache.ContainsKey(href))
         {
            _vimServerCache[href] = client.GetView<VimServer>(href);
         }
         return _vimServerCache[href];
      }
   }
}
