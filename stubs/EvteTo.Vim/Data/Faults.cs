// Stand-in for the EvteTo.Vim client library's data objects: written from its callers in this project.
namespace EvteTo.Vim
{
   public class DuplicateName : VimFault
   {
      public string Name { get; set; }
      public ManagedObjectReference Object { get; set; }
   }
   public class GuestAuthenticationChallenge : VimFault
   {
      public GuestAuthentication ServerChallenge { get; set; }
      public long SessionID { get; set; }
   }
   public class InvalidArgument : RuntimeFault { }
   public class InvalidLogin : VimFault { }
   public class InvalidName : VimFault
   {
      public string Name { get; set; }
   }
   public class InvalidProfileReferenceHost : VimFault { }
   public class InvalidState : VimFault { }
   public class LocalizedMethodFault : DynamicData
   {
      public MethodFault Fault { get; set; }
      public string LocalizedMessage { get; set; }
   }
   public class ManagedObjectNotFound : RuntimeFault
   {
      public ManagedObjectReference Obj { get; set; }
   }
   public class MethodFault : DynamicData { }
   public class NotAuthenticated : VimFault { }
   public class NotFound : VimFault { }
   public class NotSupported : RuntimeFault { }
   public class RuntimeFault : MethodFault { }
   public class VimException : System.Exception
   {
      public VimException(string message, MethodFault methodFault, System.Exception innerException) : base(message, innerException) { MethodFault = methodFault; }
      public MethodFault MethodFault { get; set; }
   }
   public class VimFault : MethodFault { }
}
