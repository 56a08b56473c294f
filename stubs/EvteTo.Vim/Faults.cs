// Stand-in for the EvteTo.Vim client library: the server faults its stand-in server raises, written from the callers in this project.
using System;
using EvteTo.Vim.Server;

namespace EvteTo.Vim
{
   public class MethodNotFound : MethodFault
   {
      public ManagedObjectReference Receiver { get; set; }
      public string Method { get; set; }
   }

   public class SystemError : MethodFault
   {
      public string Reason { get; set; }
   }

   public class AlreadyExists : MethodFault
   {
      public string Name { get; set; }
   }

   public class ResourceInUse : MethodFault
   {
      public string Type { get; set; }
      public string Name { get; set; }
   }
}

namespace EvteTo.Vim.Server
{
   /// <summary>Builds the exceptions that carry server faults to the client.</summary>
   internal static class Faults
   {
      public static VimException Raise(MethodFault fault, string message)
      {
         return new VimException(message, fault, null);
      }

      /// <summary>Sets a property of a fault when its class has one of that name.</summary>
      public static T With<T>(T fault, string property, object value) where T : MethodFault
      {
         PropertyPath.SetValue(fault, property, value);
         return fault;
      }
   }
}

namespace EvteTo.Vim
{
   public class ToolsUnavailable : MethodFault { }

   public class FileNotFound : MethodFault
   {
      public string File { get; set; }
   }

   public class FileAlreadyExists : MethodFault
   {
      public string File { get; set; }
   }

   public class RequestCanceled : RuntimeFault { }

   public class InvalidPowerState : InvalidState
   {
      public VirtualMachinePowerState? RequestedState { get; set; }
      public VirtualMachinePowerState ExistingState { get; set; }
   }
}
