// Stand-in for the VixCOM guest-operations library, written from its callers in EvteTo.VimAutomation.ViCore.Impl (VixHelper, RunScriptInGuestHelper, VixComGuestFileSystem, WaitToolsTaskImpl).
// The guest of a VM is the folder <temp>/vixcom-guests/<host connected to:VM path given to OpenVM, each char other than letter, digit, '-', '.', '_' made '_'>.
// Guest paths map into that folder: '\' counts as '/', a drive "C:" becomes the folder "C", ".." stops at the folder; a relative
// path is relative to it. Programs run on this machine (path as given, or a name on PATH) through /bin/sh -c, with that folder as
// working folder; what they print goes where their command line sends it. Nothing reaches a network: Connect only records the host.
// LoginInGuest checks nothing beyond a non-empty user name; guest file and program calls need a login. WaitForToolsInGuest returns at
// once. Jobs finish when made; error codes: 0 success, 1 failure, 2 not found, 3 login refused, 4 not logged in, 5 not connected.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace VixCOM
{
   public interface IJob
   {
      ulong Wait(object propertyIds, ref object propertyValues);
      ulong WaitWithoutResults();
      ulong CheckCompletion(out bool isComplete);
      ulong GetError();
   }

   public interface IHost
   {
      IJob OpenVM(string vmxFilePathName, object jobDoneCallback);
      void Disconnect();
   }

   public interface IVM
   {
      IJob WaitForToolsInGuest(int timeoutInSeconds, object jobDoneCallback);
      IJob LoginInGuest(string userName, string password, int options, object jobDoneCallback);
      IJob LogoutFromGuest(object jobDoneCallback);
      IJob CreateTempFileInGuest(int options, object propertyList, object jobDoneCallback);
      IJob RunProgramInGuest(string guestProgramName, string commandLineArgs, int options, object propertyList, object jobDoneCallback);
      IJob CopyFileFromHostToGuest(string hostPathName, string guestPathName, int options, object propertyList, object jobDoneCallback);
      IJob CopyFileFromGuestToHost(string guestPathName, string hostPathName, int options, object propertyList, object jobDoneCallback);
      IJob DeleteFileInGuest(string guestPathName, object jobDoneCallback);
      IJob DirectoryExistsInGuest(string pathName, object jobDoneCallback);
      IJob CreateDirectoryInGuest(string pathName, object propertyList, object jobDoneCallback);
   }

   public class VixLibClass
   {
      // Result property ids as the callers read them.
      internal const int Handle = 3010, ObjectExists = 3011, ExitCode = 3018, ItemName = 3035;
      internal const ulong Failed = 1, NotFound = 2, LoginRefused = 3, NotLoggedIn = 4, NotConnected = 5;

      private static readonly string[] ErrorTexts =
         { "The operation was successful", "The operation failed", "The file, folder or program was not found in the guest",
           "The guest login was refused: no user name", "The operation needs a login in the guest", "The host is not connected" };

      /// <summary>
      /// apiVersion, hostType, password, options and propertyList are unused, and jobDoneCallback
      /// is ignored here as in every call of this stub, while the VIX library reports completion to
      /// a callback when one is given.
      /// </summary>
      public IJob Connect(int apiVersion, int hostType, string hostName, int hostPort, string userName, string password,
         int options, object propertyList, object jobDoneCallback)
      {
         return Job.Of(Handle, new Host(hostName, hostPort, userName));
      }

      public bool ErrorIndicatesSuccess(ulong err)
      {
         return err == 0;
      }

      public string GetErrorText(ulong err, string locale)
      {
         return err < (ulong)ErrorTexts.Length ? ErrorTexts[err] : "Error " + err;
      }
   }

   internal sealed class Job : IJob
   {
      private readonly ulong _error;
      private readonly Dictionary<int, object> _results = new Dictionary<int, object>();

      private Job(ulong error) { _error = error; }

      internal static Job Of(ulong error) { return new Job(error); }

      internal static Job Of(int property, object value)
      {
         var job = new Job(0);
         job._results[property] = value;
         return job;
      }

      /// <summary>Runs the action now; an I/O failure becomes the job's error.</summary>
      internal static Job Run(Func<Job> action)
      {
         try { return action(); }
         catch (FileNotFoundException) { return Of(VixLibClass.NotFound); }
         catch (DirectoryNotFoundException) { return Of(VixLibClass.NotFound); }
         catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { return Of(VixLibClass.Failed); }
      }

      public ulong Wait(object propertyIds, ref object propertyValues)
      {
         object result;
         propertyValues = ((object[])propertyIds).Select(id => _results.TryGetValue((int)id, out result) ? result : null).ToArray();
         return _error;
      }

      public ulong WaitWithoutResults() { return _error; }

      public ulong CheckCompletion(out bool isComplete)
      {
         isComplete = true;
         return 0;
      }

      public ulong GetError() { return _error; }
   }

   internal sealed class Host : IHost
   {
      internal readonly string Name;
      internal readonly int Port;
      internal readonly string UserName;
      private bool _connected = true;

      internal Host(string name, int port, string userName)
      {
         Name = name;
         Port = port;
         UserName = userName;
      }

      public IJob OpenVM(string vmxFilePathName, object jobDoneCallback)
      {
         if (!_connected) return Job.Of(VixLibClass.NotConnected);
         return Job.Run(() => Job.Of(VixLibClass.Handle, new Vm(new Uri(Name).Host + ":" + vmxFilePathName)));
      }

      public void Disconnect() { _connected = false; }
   }

   internal sealed class Vm : IVM
   {
      internal readonly string Root;
      private string _user;

      internal Vm(string vmxPath)
      {
         var name = new StringBuilder();
         foreach (char c in vmxPath ?? "")
            name.Append(char.IsLetterOrDigit(c) || c == '-' || c == '.' || c == '_' ? c : '_');
         Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "vixcom-guests", name.ToString())).FullName;
      }

      /// <summary>Maps a guest path into the guest folder.</summary>
      internal string Map(string guestPath)
      {
         var parts = new List<string>();
         string path = (guestPath ?? "").Replace('\\', '/');
         if (path.Length > 1 && path[1] == ':') path = path[0] + "/" + path.Substring(2);
         foreach (var part in path.Split('/'))
         {
            if (part == ".." && parts.Count > 0) parts.RemoveAt(parts.Count - 1);
            else if (part != "" && part != "." && part != "..") parts.Add(part);
         }
         return Path.Combine(new[] { Root }.Concat(parts).ToArray());
      }

      private IJob InGuest(Func<Job> action)
      {
         return _user == null ? Job.Of(VixLibClass.NotLoggedIn) : Job.Run(action);
      }

      public IJob WaitForToolsInGuest(int timeoutInSeconds, object jobDoneCallback) { return Job.Of(0); }

      public IJob LoginInGuest(string userName, string password, int options, object jobDoneCallback)
      {
         if (string.IsNullOrEmpty(userName)) return Job.Of(VixLibClass.LoginRefused);
         _user = userName;
         return Job.Of(0);
      }

      public IJob LogoutFromGuest(object jobDoneCallback)
      {
         _user = null;
         return Job.Of(0);
      }

      public IJob CreateTempFileInGuest(int options, object propertyList, object jobDoneCallback)
      {
         return InGuest(() =>
         {
            string guestPath = "tmp/vix" + Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
            Directory.CreateDirectory(Map("tmp"));
            File.WriteAllBytes(Map(guestPath), new byte[0]);
            return Job.Of(VixLibClass.ItemName, guestPath);
         });
      }

      /// <summary>
      /// options is ignored, so the call always waits for the program to end, while the VIX library
      /// returns at once when its return-immediately run option is passed.
      /// </summary>
      public IJob RunProgramInGuest(string guestProgramName, string commandLineArgs, int options, object propertyList, object jobDoneCallback)
      {
         return InGuest(() =>
         {
            if (!ProgramExists(guestProgramName)) return Job.Of(VixLibClass.NotFound);
            var start = new ProcessStartInfo("/bin/sh") { WorkingDirectory = Root, UseShellExecute = false, RedirectStandardInput = true };
            start.ArgumentList.Add("-c");
            start.ArgumentList.Add("'" + guestProgramName.Replace("'", "'\\''") + "' " + commandLineArgs);
            using (var process = Process.Start(start))
            {
               process.StandardInput.Close();
               process.WaitForExit();
               return Job.Of(VixLibClass.ExitCode, process.ExitCode);
            }
         });
      }

      private static bool ProgramExists(string program)
      {
         if (string.IsNullOrEmpty(program)) return false;
         if (program.Contains('/')) return File.Exists(program);
         return (Environment.GetEnvironmentVariable("PATH") ?? "").Split(':')
            .Any(dir => dir != "" && File.Exists(Path.Combine(dir, program)));
      }

      public IJob CopyFileFromHostToGuest(string hostPathName, string guestPathName, int options, object propertyList, object jobDoneCallback)
      {
         return InGuest(() => { File.Copy(hostPathName, Map(guestPathName), true); return Job.Of(0); });
      }

      public IJob CopyFileFromGuestToHost(string guestPathName, string hostPathName, int options, object propertyList, object jobDoneCallback)
      {
         return InGuest(() => { File.Copy(Map(guestPathName), hostPathName, true); return Job.Of(0); });
      }

      public IJob DeleteFileInGuest(string guestPathName, object jobDoneCallback)
      {
         return InGuest(() =>
         {
            if (!File.Exists(Map(guestPathName))) return Job.Of(VixLibClass.NotFound);
            File.Delete(Map(guestPathName));
            return Job.Of(0);
         });
      }

      public IJob DirectoryExistsInGuest(string pathName, object jobDoneCallback)
      {
         return InGuest(() => Job.Of(VixLibClass.ObjectExists, Directory.Exists(Map(pathName))));
      }

      public IJob CreateDirectoryInGuest(string pathName, object propertyList, object jobDoneCallback)
      {
         return InGuest(() => { Directory.CreateDirectory(Map(pathName)); return Job.Of(0); });
      }
   }
}
