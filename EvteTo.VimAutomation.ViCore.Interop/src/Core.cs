using System;
using System.Linq;
using System.Reflection;

namespace EvteTo.VimAutomation.ViCore.Interop.V1
{
   /// <summary>
   /// An object of a ViCore connection; Client is the client of that connection.
   /// </summary>
   public interface VIObjectCoreInterop : Sdk.Interop.V1.VIObjectCoreInterop, Sdk.Types.V1.VIObjectCore
   {
      VIAutomation Client { get; }
   }

   public interface NamedObjectInterop : VIObjectCoreInterop, Sdk.Interop.V1.NamedObjectInterop, Sdk.Types.V1.NamedObject
   {
   }

   public interface VIObjectInterop : NamedObjectInterop, Sdk.Interop.V1.VIObjectInterop, Sdk.Types.V1.VIObject
   {
   }

   /// <summary>
   /// An inventory object of which only the id, name and type are known; the rest is fetched on demand.
   /// </summary>
   public interface PartialObject : VIObjectInterop
   {
      Type Type { get; }
   }

   /// <summary>
   /// API releases of the server as flags. A property is tagged with the releases that have it, a
   /// server with the releases it supports; the property is read when the two overlap.
   /// </summary>
   [Flags]
   public enum ApiVersion
   {
      None = 0,
      Api1_0 = 1,
      Api2_5 = 2,
      Api4_0 = 4,
      Api4_1 = 8,
      Api5_0 = 16,

      // From the first release on.
      V1 = Api1_0 | Api2_5 | Api4_0 | Api4_1 | Api5_0,
      All = V1,
      AllVersions = V1,
      Current = V1,
      Unknown = V1,
      Unspecified = V1,
      NotDefined = V1,
      NotSupported = V1,
      Invalid = V1,
      N0_0 = V1,

      // From 2.5 on.
      Vi20to40 = Api2_5 | Api4_0 | Api4_1 | Api5_0,

      // From 4.0 on.
      V4 = Api4_0 | Api4_1 | Api5_0,
      V4_0 = V4,
      V40 = V4,
      v40 = V4,
      Vi40 = V4,
      ApiVersion4_0 = V4,

      // From 4.1 on.
      V41 = Api4_1 | Api5_0,
      V4_1 = V41,
      vSphere4_1_0 = V41,

      // From 5.0 on.
      V50 = Api5_0,
      Vim50 = V50,
      Vim50u1 = V50,
      ClassicAgentRemoval = V50
   }

   /// <summary>
   /// Kind of server, as named by the server's about information.
   /// </summary>
   public enum ApiType
   {
      HostAgent,
      VirtualCenter,
      VISDK = VirtualCenter,
      ViServer = VirtualCenter
   }

   public enum AuthenticationType
   {
      Invalid,
      Password,
      SSPI,
      SoapSessionId
   }

   /// <summary>
   /// Keys of the distinguished names of objects that are no server objects.
   /// </summary>
   public enum StructuralType
   {
      VMHost,
      VirtualSwitch,
      VirtualPortGroup,
      VMHostNetwork
   }

   /// <summary>
   /// Version, kind and namespace of a server API.
   /// </summary>
   public class ApiInfo
   {
      public float ApiVersion { get; set; }

      public ApiType ApiType { get; set; }

      public string ApiNamespace { get; set; }
   }

   /// <summary>
   /// Gives the ViCore service of the process: the public class of the ViCore implementation
   /// assembly that implements ViCoreServiceInterop, created on first use.
   /// </summary>
   public static class ViCoreServiceFactory
   {
      private const string ImplAssemblyName = "EvteTo.VimAutomation.ViCore.Impl";
      private static readonly object s_lock = new object();
      private static ViCoreServiceInterop s_viCoreService;

      public static ViCoreServiceInterop ViCoreService
      {
         get
         {
            if (s_viCoreService == null)
            {
               lock (s_lock)
               {
                  if (s_viCoreService == null)
                  {
                     s_viCoreService = CreateViCoreService();
                  }
               }
            }
            return s_viCoreService;
         }
      }

      private static ViCoreServiceInterop CreateViCoreService()
      {
         Assembly implAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == ImplAssemblyName)
            ?? Assembly.Load(new AssemblyName(ImplAssemblyName));
         Type serviceType = implAssembly.GetExportedTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract
            && typeof(ViCoreServiceInterop).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
         if (serviceType == null)
         {
            throw new InvalidOperationException(string.Format("{0} has no public class implementing {1}.",
               ImplAssemblyName, typeof(ViCoreServiceInterop).FullName));
         }
         return (ViCoreServiceInterop)Activator.CreateInstance(serviceType);
      }
   }
}
