// Stand-in for the EvteTo.Vim client library: the view base classes, written from their callers in this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EvteTo.Vim.Server;

namespace EvteTo.Vim
{
   /// <summary>Client-side copy of a server object's properties; filled by UpdateViewData/SetViewData.</summary>
   public abstract class ViewBase
   {
      private static Dictionary<string, Type> s_viewTypes;

      protected ViewBase() { }

      protected ViewBase(VimClient client, ManagedObjectReference moRef)
      {
         Client = client;
         MoRef = moRef;
      }

      public VimClient Client { get; set; }

      public ManagedObjectReference MoRef { get; set; }

      /// <summary>The view class for a server type name (case-insensitive), or null.</summary>
      public static Type GetViewType(string typeName)
      {
         if (string.IsNullOrEmpty(typeName)) return null;
         if (s_viewTypes == null)
         {
            var map = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            foreach (var t in typeof(ViewBase).Assembly.GetTypes())
            {
               if (t.IsSubclassOf(typeof(ViewBase)) && !t.IsAbstract && t.Namespace == "EvteTo.Vim") map[t.Name] = t;
            }
            s_viewTypes = map;
         }
         Type type;
         return s_viewTypes.TryGetValue(typeName, out type) ? type : null;
      }

      /// <summary>Sets the properties carried by objectContent; the listed properties it lacks are cleared.</summary>
      public void SetViewData(ObjectContent objectContent, string[] properties = null)
      {
         if (properties != null)
         {
            foreach (var p in properties)
            {
               var prop = GetType().GetProperty(p.Split('.')[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
               if (prop != null && prop.CanWrite && prop.Name != "Client" && prop.Name != "MoRef") prop.SetValue(this, null);
            }
         }
         if (objectContent == null) return;
         if (objectContent.Obj != null) MoRef = objectContent.Obj;
         if (objectContent.PropSet == null) return;
         foreach (var dp in objectContent.PropSet)
         {
            PropertyPath.SetValue(this, dp.Name, dp.Val);
         }
      }

      /// <summary>Reads all properties of this object from the server.</summary>
      public virtual void UpdateViewData()
      {
         UpdateViewData((string[])null);
      }

      /// <summary>Reads the given property paths (all when null) from the server.</summary>
      public void UpdateViewData(params string[] properties)
      {
         var content = Client.Server.RetrieveOne(Client.SessionKey, MoRef, properties);
         SetViewData(content, properties);
      }

      /// <summary>Calls a method of this object on the server and returns its result.</summary>
      internal T Invoke<T>(string method, params object[] args)
      {
         return (T)Client.Server.Invoke(Client.SessionKey, MoRef, method, args);
      }

      /// <summary>Starts a method of this object on the server as a task; returns the task.</summary>
      internal ManagedObjectReference InvokeTask(string method, params object[] args)
      {
         return Client.Server.InvokeTask(Client.SessionKey, MoRef, method, args);
      }

      /// <summary>Runs a method of this object as a task and waits for it; throws the task's fault.</summary>
      internal object InvokeAndWait(string method, params object[] args)
      {
         return Client.Server.InvokeAndWait(Client.SessionKey, MoRef, method, args);
      }
   }

   /// <summary>Base of the views of inventory entities.</summary>
   public abstract class EntityViewBase : ViewBase
   {
      protected EntityViewBase() { }

      protected EntityViewBase(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }
   }
}
