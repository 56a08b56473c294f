/*
 * Turns any exception raised while talking to the cloud server into a CloudException. An existing
 * CloudException is returned unchanged. For an HTTP response failure, the code tries to read an
 * XML ErrorType from the response body so that its message replaces the generic one.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using Spring.Rest.Client;

namespace EvteTo.VimAutomation.Cloud.Views
{
   internal static class ExceptionUtil
   {
      internal static CloudException ConvertException(Exception exception, CloudClient client)
      {
         CloudException result;
         Error error = null;
         string message = exception.Message;

         if (exception is CloudException)
         {
            result = (CloudException) exception;
         }
         else
         {
            if (exception is HttpResponseException)
            {
               ErrorType errorType = null;
               var restException = exception as HttpResponseException;

               // Check if we can get more detailed information from the response body
               // and use that as the exception text
               string exceptionText = restException.GetResponseBodyAsString();
               if (!String.IsNullOrEmpty(exceptionText))
               {
                  // Attempt to deserialize the exception text
                  var serializer = new XmlSerializer(typeof(ErrorType));
                  using (var reader = new StringReader(exceptionText))
                  {
                     var xmlReader = XmlReader.Create(reader);
                     // Only a body whose root element matches ErrorType is deserialized; other
                     // bodies leave errorType null.
                     if(serializer.CanDeserialize(xmlReader))
                     {
                        errorType = serializer.Deserialize(xmlReader) as ErrorType;
                     }
                  }
                  if (errorType != null)
                  {
                     // Re-create the exception based on the more descriptive information
                     error = new Error(errorType, client);
                     // The Error view built from the server's ErrorType supplies both the message
                     // and the error object attached to the resulting CloudException.
                     message = error.Message;
                  }
               }
            }
            // When no ErrorType was read, error stays null and the original exception's message is
            // kept; the original exception becomes the inner exception either way.
            result = new CloudException(message, error, exception);
         }
         return result;
      }
   }
}
