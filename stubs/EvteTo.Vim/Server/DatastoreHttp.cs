// Stand-in for the Vim server: the bytes of datastore files and their HTTP access ("/folder/<path>?dcPath=<datacenter>&dsName=<datastore>"
// on the loopback endpoint), written from the callers in this project (the datastore provider's uploads and downloads).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using IOPath = System.IO.Path;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      private string _fileRoot;

      /// <summary>
      /// The folder on this machine that holds the bytes of a datastore's files: "&lt;temp&gt;/vim-datastores/&lt;server&gt;-&lt;id&gt;/&lt;datastore&gt;",
      /// one per server stand-in, so that no earlier run's files show.
      /// </summary>
      private string ContentFolder(Datastore ds)
      {
         if (_fileRoot == null)
         {
            var name = new string(Name.Select(c => char.IsLetterOrDigit(c) || c == '-' || c == '.' ? c : '_').ToArray());
            _fileRoot = IOPath.Combine(IOPath.GetTempPath(), "vim-datastores", name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
         }
         return IOPath.Combine(_fileRoot, ds.MoRef.Value);
      }

      private string ContentPath(Datastore ds, string path)
      {
         return IOPath.Combine(ContentFolder(ds), path.Trim('/').Replace('/', IOPath.DirectorySeparatorChar));
      }

      /// <summary>Copies or moves the bytes kept for a file (a file known only by its size has none).</summary>
      private void CopyContent(Datastore source, string sourcePath, Datastore destination, string destinationPath, bool move)
      {
         var from = ContentPath(source, sourcePath);
         if (sourcePath.EndsWith("/") || !File.Exists(from)) return;
         var to = ContentPath(destination, destinationPath);
         Directory.CreateDirectory(IOPath.GetDirectoryName(to));
         if (move) File.Move(from, to, true); else File.Copy(from, to, true);
      }

      private void DeleteContent(Datastore ds, string path)
      {
         var file = ContentPath(ds, path);
         if (File.Exists(file)) File.Delete(file);
      }

      /// <summary>The datacenter at an inventory path below the root folder ("DC1", "F1/DC1"), or null.</summary>
      private Datacenter DatacenterAt(string dcPath)
      {
         ManagedEntity entity = _rootFolder;
         foreach (var name in (dcPath ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
         {
            var folder = entity as Folder;
            entity = folder == null ? null : ChildEntities(folder).FirstOrDefault(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
            if (entity == null) return null;
         }
         return entity as Datacenter;
      }

      /// <summary>
      /// GET gives the bytes of a file, PUT writes them (the file's folder must exist). Needs the session cookie: 401 without a
      /// live session, 404 for an unknown datacenter, datastore, file or folder, 405 for other methods.
      /// </summary>
      internal void AnswerFile(HttpListenerContext context)
      {
         var request = context.Request;
         var response = context.Response;
         var cookie = request.Cookies[VimClient.SessionCookieName];
         var query = HttpUtility.ParseQueryString(request.Url.Query);
         var path = Uri.UnescapeDataString(request.Url.AbsolutePath).Substring("/folder".Length).Trim('/');
         string file = null;
         lock (_lock)
         {
            try
            {
               CheckSession(cookie == null ? null : cookie.Value.Trim('"'));
            }
            catch (VimException)
            {
               response.StatusCode = 401;
               return;
            }
            var dc = DatacenterAt(query["dcPath"]);
            var ds = dc == null ? null : DatastoreByName(query["dsName"], dc);
            var parent = path.Contains("/") ? path.Substring(0, path.LastIndexOf('/')) : "";
            if (ds == null || path == "" || (request.HttpMethod == "PUT" ? !PathExists(ds, parent) : !Files(ds).ContainsKey(path)))
            {
               response.StatusCode = 404;
               return;
            }
            file = ContentPath(ds, path);
            if (request.HttpMethod == "PUT")
            {
               // The bytes go to a file of their own first, so that other calls go on while they arrive.
               var part = file + "." + Guid.NewGuid().ToString("N") + ".part";
               Monitor.Exit(_lock);
               try
               {
                  Directory.CreateDirectory(IOPath.GetDirectoryName(file));
                  using (var output = File.Create(part)) request.InputStream.CopyTo(output);
               }
               finally
               {
                  Monitor.Enter(_lock);
               }
               File.Move(part, file, true);
               Files(ds)[path] = new System.IO.FileInfo(file).Length;
               UpdateFreeSpace(ds);
               response.StatusCode = 201;
               return;
            }
            if (request.HttpMethod != "GET")
            {
               response.StatusCode = 405;
               return;
            }
         }
         WriteContent(file, response);
      }

      /// <summary>Answers with the bytes kept in the file (none for a file known only by its size).</summary>
      private static void WriteContent(string file, HttpListenerResponse response)
      {
         response.ContentType = "application/octet-stream";
         if (!File.Exists(file))
         {
            response.ContentLength64 = 0;
            return;
         }
         using (var input = File.OpenRead(file))
         {
            response.ContentLength64 = input.Length;
            input.CopyTo(response.OutputStream);
         }
      }
   }
}
