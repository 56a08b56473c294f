/*
 * Turns SOAP faults from the VIM web service into typed MethodFault objects and builds
 * VimException instances for errors raised on the client. GetVIServerFault takes the first real
 * element of the SOAP detail, maps its element name to a generated type through GetVimType, and
 * deserializes and converts that element. All tracing goes through one shared TraceSource.
 */
namespace EvteTo.VimAutomation.License.Utils
{
   using System;
   using System.Collections;
   using System.Diagnostics;
   using System.Reflection;
   using System.Text;
   using System.Web.Services.Protocols;
   using System.Xml;
   using System.Xml.Serialization;

   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.Vim;
   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
   using MethodFault = EvteTo.Vim.MethodFault;

   public class VimApiUtil
   {
      /// <summary>
      /// The trace source is named after VIM_API_NAMESPACE. Because that is a const, its value is
      /// already set when this static initializer runs.
      /// </summary>
      private readonly static TraceSource s_trace = new TraceSource(VIM_API_NAMESPACE);
      private const string VIM_TNS = "urn:internalvim25";
      private const string VIM_API_NAMESPACE = "InternalVimApi_51";

      public static TraceSource Trace
      {
         get { return s_trace; }
      }

      /// <summary>
      /// The message text is the resource string for errorId, formatted with messageParams. The
      /// exception is always marked Recoverable and carries the connectionId.
      /// </summary>
      public static VimException CreateClientSideException(string errorId,
         ErrorCategory errorCategory, string connectionId, params object[] messageParams)
      {
         string message = string.Format(ResourceHelper.GetString(errorId), messageParams);

         return new VimException(errorId, errorCategory, message, 
            VimExceptionSeverity.Recoverable, null, null, null, connectionId);
      }

      /// <summary>
      /// Gets the Vim fault representation of the managed exception.
      /// </summary>
      /// <param name="soapEx">The soap Ex.</param>
      /// <returns>The <see cref="MethodFault"/> representation of the SoapException.</returns>
      /// <exception cref="ArgumentNullException"><i>soapEx</i> is null.</exception>
      public static MethodFault GetVIServerFault(SoapException soapEx)
      {
         Trace.TraceEvent(TraceEventType.Verbose, 0, "[{0}] --> {1}.{2}", DateTime.Now,
            MethodBase.GetCurrentMethod().DeclaringType.Name,
            MethodBase.GetCurrentMethod().Name);

         if (soapEx == null)
         {
            Trace.TraceEvent(TraceEventType.Error, 0,
               "[{0}] ArgumentNullException thrown in {1}.{2}\n[Param]: {3}", DateTime.Now,
               MethodBase.GetCurrentMethod().DeclaringType.Name,
               MethodBase.GetCurrentMethod().Name, "soapEx");
            throw new ArgumentNullException("soapEx");
         }

         // The method returns null when there is no detail, the detail has only whitespace
         // children, or deserialization fails.
         MethodFault fault = null;
         if (soapEx.Detail != null)
         {
            XmlNode detailNode = null;
            // Only the first child that is not whitespace is used. Any later sibling elements are
            // ignored.
            foreach (XmlNode node in soapEx.Detail.ChildNodes)
            {
               if (!(node is XmlWhitespace))
               {
                  detailNode = node;
                  break;
               }
            }

            if (detailNode != null)
            {
               string faultName = detailNode.LocalName;            
               // The suffix is stripped only for the type lookup. For example, "InvalidLoginFault"
               // has 17 characters, so Substring(0, 12) gives "InvalidLogin".
               if (detailNode.LocalName.EndsWith("Fault"))
               {
                  faultName = faultName.Substring(0, faultName.Length - 5);
               }

               // now deserialize the fault
               try
               {
                  XmlNodeReader reader = new XmlNodeReader(detailNode);
                  // If no type matches, GetVimType returns null. The XmlSerializer constructor
                  // then throws, and the catch below turns that into a null result.
                  Type type = GetVimType(faultName);

                  // The root keeps the full element name, including "Fault", and the VIM_TNS
                  // namespace, so the serializer matches the element as it appears on the wire.
                  XmlRootAttribute root = new XmlRootAttribute(detailNode.LocalName);
                  root.Namespace = VIM_TNS;
                  
                  XmlSerializer serializer = new XmlSerializer(type, root);
                  // The "as" cast yields null if the converted object is not a MethodFault.
                  fault = VIConvert.ToVim(serializer.Deserialize(reader)) as MethodFault;
               }
               catch (Exception ex)
               {
                  Trace.TraceEvent(TraceEventType.Error, 0,
                     "[{0}] An exception of type '{1}' occurred in {2}.{3}\n[Message]: {4}\n[Stack]: {5}", DateTime.Now,
                     ex.GetType().FullName, MethodBase.GetCurrentMethod().DeclaringType.Name,
                     MethodBase.GetCurrentMethod().Name, ex.Message, ex.StackTrace);

                  // Errors are logged and swallowed, so callers must handle a null fault.
                  fault = null;
               }
            }
         }

         Trace.TraceEvent(TraceEventType.Verbose, 0, "[{0}] <-- {1}.{2} returning {3}", 
            DateTime.Now, MethodBase.GetCurrentMethod().DeclaringType.Name,
            MethodBase.GetCurrentMethod().Name, fault);

         return fault;
      }

      private static Type GetVimType(string typeName)
      {
         // Fault types are looked up in the assembly holding ManagedObjectReference, e.g.
         // "InternalVimApi_51.InvalidLogin".
         Assembly assembly = typeof(global::InternalVimApi_51.ManagedObjectReference).Assembly;
         typeName = VimApiUtil.VIM_API_NAMESPACE + "." + typeName;

         // Passing false makes an unknown name return null instead of throwing.
         return assembly.GetType(typeName, false);
      }
   }
}
