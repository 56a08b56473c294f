using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Tracks which of the locators (ids, names) a cmdlet was asked for found an object, to report
   /// the others at the end.
   /// </summary>
   public class OutputLocatorTracker
   {
      private readonly List<string> _requested = new List<string>();
      private readonly HashSet<string> _found = new HashSet<string>();

      public void AddRequestedLocators(IEnumerable<string> locators)
      {
         foreach (string locator in locators)
         {
            if (locator != null && !_requested.Contains(locator))
            {
               _requested.Add(locator);
            }
         }
      }

      public void TrackObject(TracedTask tracedObject)
      {
         if (tracedObject != null && tracedObject.Locator != null)
         {
            _found.Add(tracedObject.Locator);
         }
      }

      /// <summary>
      /// Reports every requested locator that found nothing as a non-terminating error.
      /// </summary>
      public void ReportNotFoundLocators()
      {
         foreach (string locator in _requested)
         {
            if (!_found.Contains(locator))
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(new VimException(
                  "Core_OutputLocatorTracker_ReportNotFoundLocators_ObjectNotFound", ErrorCategory.ObjectNotFound,
                  string.Format("The object with id or name '{0}' was not found.", locator),
                  VimExceptionSeverity.NonTerminating, locator));
            }
         }
      }
   }
}
