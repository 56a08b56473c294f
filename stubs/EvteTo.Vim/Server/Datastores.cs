// Stand-in for the Vim server (in-process): datastores shared by hosts, datastore tasks, written from the callers in this project.
using System;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>
      /// The NFS datastore of the host's datacenter with the spec's name and share, now mounted on the host too; null when
      /// there is none or the host has it already.
      /// </summary>
      private Datastore SharedNas(HostSystem host, HostNasVolumeSpec spec)
      {
         var dc = DatacenterOf(host);
         var ds = All<Datastore>().FirstOrDefault(d => d.Name == spec.LocalPath && DatacenterOf(d) == dc && Equals(Val(d.Info, "nas.remoteHost"), spec.RemoteHost) && Equals(Val(d.Info, "nas.remotePath"), spec.RemotePath));
         if (ds == null || (ds.Host ?? new DatastoreHostMount[0]).Any(m => host.MoRef.Equals(m.Key))) return null;
         ds.Host = ds.Host.Concat(new[] { Make<DatastoreHostMount>("key", host.MoRef, "mountInfo", Make<HostMountInfo>("path", ds.Summary.Url, "accessMode", spec.AccessMode ?? "readWrite", "mounted", true, "accessible", true)) }).ToArray();
         Set(ds.Summary, "multipleHostAccess", true);
         AttachDatastore(host, ds);
         return ds;
      }

      /// <summary>A task of a method that has already run on the object: it ends in success at once.</summary>
      private ManagedObjectReference CompletedTask(ViewBase obj, string method)
      {
         var task = NewTask(obj, method);
         task.Info.State = TaskInfoState.success;
         PropertyPath.SetValue(task.Info, "progress", 100);
         PropertyPath.SetValue(task.Info, "completeTime", DateTime.UtcNow);
         return task.MoRef;
      }
   }
}
