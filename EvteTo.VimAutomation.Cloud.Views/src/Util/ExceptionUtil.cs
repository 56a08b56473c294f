using System;

namespace EvteTo.VimAutomation.Cloud.Views.Util
{
   /// <summary>
   /// The exception conversion of the views under its Util name: converts any exception to a
   /// CloudException as Views.ExceptionUtil does.
   /// </summary>
   internal static class ExceptionUtil
   {
      internal static EvteTo.VimAutomation.Cloud.Views.Exceptions.CloudException ConvertException(Exception exception, CloudClient client)
      {
         return EvteTo.VimAutomation.Cloud.Views.ExceptionUtil.ConvertException(exception, client);
      }
   }
}
