using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Version tag of server properties whose first API release is not recorded: read from any
   /// server.
   /// </summary>
   internal static class ApiVersionsUnknown
   {
      public const ApiVersion ALL_VERSIONS = ApiVersion.AllVersions;
   }

   /// <summary>
   /// Version tag of a server property with no minimum API version set.
   /// </summary>
   internal static class VmodlConstants
   {
      public const ApiVersion UnsetVmodlVersion = ApiVersion.Unspecified;
   }
}
