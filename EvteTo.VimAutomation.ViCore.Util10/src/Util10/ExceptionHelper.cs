/*
 * Creates ViCore exceptions by forwarding to the SDK ExceptionHelper, filling in the string
 * resources of whichever assembly called in when the caller supplies none. Those resources are
 * looked up once per assembly and cached, including a null result for assemblies without a strings
 * resource. The output and terminating-error helpers pass their arguments on unchanged.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using SdkExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// Builds the ViCore exceptions. The message is the string of the error id in the given resource
   /// service, or else in the "Resources.Strings" of the calling assembly, formatted with the args.
   /// </summary>
   public static class ExceptionHelper
   {
      /// <summary>
      /// Shared by all threads, hence ConcurrentDictionary; in a race GetOrAdd may run the lookup
      /// twice, but the dictionary keeps a single result per assembly.
      /// </summary>
      private static readonly ConcurrentDictionary<Assembly, ResourceService> _assemblyResources =
         new ConcurrentDictionary<Assembly, ResourceService>();

      /// <summary>
      /// NoInlining keeps this method a real stack frame, so Assembly.GetCallingAssembly returns
      /// the caller's assembly and not that of a method it was inlined into.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static VimException CreateClientSideException(string errorId,
         ErrorCategory errorCategory = ErrorCategory.NotSpecified, object targetObject = null,
         Exception innerException = null, Type exceptionType = null, ResourceService resourceHelper = null,
         string connectionId = null, params object[] args)
      {
         // The calling-assembly lookup runs only when resourceHelper is null.
         return SdkExceptionHelper.CreateClientSideException(errorId, errorCategory, targetObject, innerException,
            exceptionType, resourceHelper ?? GetResourceService(Assembly.GetCallingAssembly()), connectionId, args);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static VimException CreateServerWrapperException(string errorId, ErrorCategory errorCategory,
         object targetObject, Exception innerException, Type exceptionType = null,
         ResourceService resourceHelper = null, string connectionId = null, params object[] args)
      {
         return SdkExceptionHelper.CreateServerWrapperException(errorId, errorCategory, targetObject, innerException,
            exceptionType, resourceHelper ?? GetResourceService(Assembly.GetCallingAssembly()), connectionId, args);
      }

      /// <summary>
      /// An InvalidArgument error for the parameter paramName (its target object and invalid property).
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static InvalidArgument NewInvalidArgument(string errorId, string paramName, params object[] args)
      {
         // paramName serves both as the target object and, below, as InvalidProperty; the cast
         // throws InvalidCastException if the SDK helper returns any type other than
         // InvalidArgument.
         InvalidArgument error = (InvalidArgument)SdkExceptionHelper.CreateClientSideException(errorId,
            ErrorCategory.InvalidArgument, paramName, null, typeof(InvalidArgument),
            GetResourceService(Assembly.GetCallingAssembly()), null, args);
         error.InvalidProperty = paramName;
         return error;
      }

      /// <summary>
      /// Forwards unchanged and keeps the caller's exception type T.
      /// </summary>
      public static T MakeDistributedTerminatingError<T>(T error) where T : VimException
      {
         return SdkExceptionHelper.MakeDistributedTerminatingError(error);
      }

      public static void ErrorReportingProgressCallback(TaskInterop task, object result, bool writeResultToScreen)
      {
         SdkExceptionHelper.ErrorReportingProgressCallback(task, result, writeResultToScreen);
      }

      public static void WriteVerbose(string messageId, string message)
      {
         SdkExceptionHelper.WriteVerbose(messageId, message);
      }

      public static void WriteDebug(string messageId, string message)
      {
         SdkExceptionHelper.WriteDebug(messageId, message);
      }

      public static void WriteWarning(string messageId, string message)
      {
         SdkExceptionHelper.WriteWarning(messageId, message);
      }

      /// <summary>
      /// The strings of the assembly: its embedded "*.Resources.Strings" resource; null when it has none.
      /// </summary>
      internal static ResourceService GetResourceService(Assembly assembly)
      {
         // Takes the first manifest resource ending in ".Resources.Strings.resources", compared
         // ordinally, and strips ".resources": "My.Lib.Resources.Strings.resources" becomes base
         // name "My.Lib.Resources.Strings". When nothing matches, null is stored, so later calls
         // pass null on to the SDK without searching again.
         return _assemblyResources.GetOrAdd(assembly, asm =>
         {
            string name = asm.GetManifestResourceNames()
               .FirstOrDefault(n => n.EndsWith(".Resources.Strings.resources", StringComparison.Ordinal));
            return name == null ? null : new ResourceService(name.Substring(0, name.Length - ".resources".Length), asm);
         });
      }
   }
}
