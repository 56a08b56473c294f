#region Using-Directives

using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Management.Automation;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;

#endregion

namespace EvteTo.VimAutomation.ViCore.Cmdlets
{
   /// <summary>
   /// A single shared ResourceService serves the cmdlet assembly's localized strings.
   /// </summary>
   [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
   internal static class ResourceHelper
   {
      /// <summary>
      /// Gets a static instance of the <see cref="ResourceService"/> class for resource management in the VI.Cmdlets class. 
      /// </summary>
      /// <value>The construction resource service.</value>
      public static ResourceService ResourceService
      {
         [DebuggerStepThrough]
         get { return _resourceService; }
      }

      /// <summary>
      /// Static instance of the resource service. This is for used internally by this class.
      /// </summary>
      private static ResourceService _resourceService = new ResourceService(
         "EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings",
         Assembly.GetExecutingAssembly());
   }
}
