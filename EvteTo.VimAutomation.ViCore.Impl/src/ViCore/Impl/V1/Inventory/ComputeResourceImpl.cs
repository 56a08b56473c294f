/*
 * Models a generic compute resource: its environment browser reference, host, and resource pool
 * id, built from server property values. Create scans the property dictionary for four known paths
 * and hands them to the full constructor. The uid-only constructor leaves the fields empty. The
 * internal getters call Initialize before reading fields, so derived classes such as ClusterImpl
 * can load the data lazily. ResourcePool goes one step further and turns the stored pool id into
 * an object on first use, then caches it.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using System;
using System.Collections.Generic;


namespace EvteTo.VimAutomation.ViCore.Impl.V1.Inventory
{
   public class ComputeResourceImpl 
      : InventoryItemImpl, Client20.ComputeResourceImpl
   {
      #region Internal Class Info

      /// <summary>
      /// Lists the property paths Create reads for the server type "ComputeResource".
      /// </summary>
      private static readonly ManagedClassInfo s_classInfo;

      static ComputeResourceImpl()
      {
          s_classInfo = new ManagedClassInfo("ComputeResource",
                                             typeof(ComputeResourceImpl),
                                             "ComputeResource",
                                             new Dictionary<string, ApiVersion>());

          s_classInfo.Properties.Add("environmentBrowser", ApiVersion.Invalid);
          s_classInfo.Properties.Add("resourcePool", ApiVersion.Invalid);
          s_classInfo.Properties.Add("host", ApiVersion.Invalid);

          // Inherited
          s_classInfo.Properties.Add("parent", ApiVersion.Invalid);
      }

      internal static ManagedClassInfo ClassInfo
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return s_classInfo; }
      }

      #endregion


      #region Data members & Properties
      //
      //  Data members & properties
      //
      protected string _resourcePoolId;
      /// <summary>
      /// Protected so that ClusterImpl.Initialize can copy these fields from a freshly fetched
      /// instance.
      /// </summary>
      protected VMHostInterop _host;
      protected Vim.ManagedObjectReference _environmentBrowserMoRef;

      /// <summary>
      /// The managed entity reference of the environment browser managed 
      /// object associated with this ComputeResource.  This object is an entry
      /// point for querying an ESX/ESXi environment's configuration options.
      /// </summary>
      internal Vim.ManagedObjectReference EnvironmentBrowserMoRef
      {
          get
          {
              Initialize();

              return _environmentBrowserMoRef;
          }
      }

      internal VMHostInterop Host
      {
          get { Initialize(); return _host; }
      }

      internal string ResourcePoolId
      {
          get { Initialize(); return _resourcePoolId; }
      }

      private ResourcePoolInterop _resourcePool;

      /// <summary>
      /// Resolves the pool object only once the id is known and non-empty. The result is cached,
      /// but a null lookup result leaves it to be tried again on the next read; an empty id always
      /// yields null.
      /// </summary>
      internal ResourcePoolInterop ResourcePool
      {
         get
         {
            Initialize();

            if (_resourcePool == null && !string.IsNullOrEmpty(ResourcePoolId))
            {
                _resourcePool = VimClient.MoService.GetMoById<ResourcePoolInterop>(ResourcePoolId);
            }
            return _resourcePool;
         }
      }

      #endregion

      #region constructor(s)

      /// <summary>
      /// The string id of moRef becomes the base identifier; distinguishedNameKey lets subclasses
      /// such as ClusterImpl pass their own key.
      /// </summary>
      internal ComputeResourceImpl(string name,
                                   Vim.ManagedObjectReference moRef,
                                   VMHostInterop host,
                                   string resourcePoolId,
                                   Vim.ManagedObjectReference environmentBrowserMoRef,
                                   string distinguishedNameKey,
                                   VimClient client,
                                   Dictionary<string, string> customFields,
                                   Vim.ComputeResource extensionData)
         : base(InteropHelper.ConvertToStringId(moRef), name,
                customFields, distinguishedNameKey, client, extensionData)
     {
        _environmentBrowserMoRef   = environmentBrowserMoRef;
        _host                          = host;
        _resourcePoolId                = resourcePoolId;
     }
     
     /// <summary>
     /// Creates an empty shell identified by uid; its fields stay null unless a subclass's
     /// Initialize fills them.
     /// </summary>
     internal ComputeResourceImpl(string uid) : base(uid)
     {
     }
      #endregion
      
      /// <summary
      /// Creates a new ComputeResourceImpl object from the given properties.
      /// </summary>
      /// <param name="moRef">The MoRef of this managed object.</param>
      /// <param name="client">The client this object is associated with.</param>
      /// <param name="properties">
      ///  The set of properties to associate with this new object.  This dictionary
      ///  may not be null.  The keys are Property Names do not begin with "config" or "runtime").
      /// </param>
      /// <returns>The newly created object.</returns>
      internal static ComputeResourceImpl Create( 
                                       Vim.ManagedObjectReference   moRef,
                                       VimClient                    client,
                                       Dictionary<string, object>   props,
                                       Dictionary<string, string>   customFields,
                                       object                       extensionData
                                       )
      {
         #region Convert properties to immediate form
         //
         //
         string name               = null;
         // Properties missing from props leave these locals null, and the object is built with
         // null fields.
         VMHostInterop host = null;
         string resourcePool   = null;
         Vim.ManagedObjectReference environmentBrowserMoRef = null;

         // An if/else chain matches the four known paths; any other key, including "parent", is
         // ignored.
         foreach (string propName in props.Keys)
         {
            object propValue = props[propName];

            if (propName.Equals("name"))
            {
               name = (string) propValue;
            }
            else
            if (propName.Equals("environmentBrowser"))
            {
               environmentBrowserMoRef = (Vim.ManagedObjectReference) propValue;
            }
            else
            if (propName.Equals("host"))
            {
               // Only the first host reference is kept and resolved to an object right away
               // through MoService. The array must hold at least one element, otherwise the
               // indexer throws.
               var hostMoRefs = (Vim.ManagedObjectReference[]) propValue;
               host = client.MoService.GetMoById<VMHostInterop>(InteropHelper.ConvertToStringId(hostMoRefs[0]));
            }
            else
            if (propName.Equals("resourcePool"))
            {
               // The pool is stored as a string id and resolved later by the ResourcePool getter.
               resourcePool = InteropHelper.ConvertToStringId((Vim.ManagedObjectReference) propValue);
            }
         }
         //
         //
         #endregion

         ComputeResourceImpl result = new ComputeResourceImpl(name,
                                                              moRef,
                                                              host,
                                                              resourcePool,
                                                              environmentBrowserMoRef,
                                                              "ComputeResource",
                                                              client,
                                                              customFields,
                                                              (Vim.ComputeResource) extensionData
                                                              );

         return result;
      }

      /// <summary>
      /// Fetches a fresh ComputeResource view for this MoRef and reports server errors under the
      /// ComputeResourceImpl message key.
      /// </summary>
      protected override object UpdateExtensionData()
      {
          var crView = new Vim.ComputeResource(VimClient.ConnectivityService.ViNetClient, this.MoRef);
          try
          {
              crView.UpdateViewData();
          }
          catch (Exception e)
          {
              throw VimClient.ErrorService.ConvertRawServerException("Client20_ComputeResourceImpl_UpdateExtensionData_ViError", e);
          }
          return crView;
      }
   }
}
