// Stand-in for the Vim server of a host reached directly: esxcli methods posted as plain SOAP (urn:vim25) to its loopback endpoint, run by the same commands as the method executer (InternalApi); written from the callers in this project.
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using I51 = InternalVimApi_51;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>
      /// Runs one esxcli method of this host: the body element is named "&lt;type wsdl name&gt;&lt;method&gt;", its "_this" names the
      /// command's handler and each other element is an argument. The reply holds one "returnval" element per result row; a fault
      /// gives status 500 and a SOAP fault with the message.
      /// </summary>
      internal int RunCliSoap(string sessionKey, Stream body, out string reply)
      {
         var doc = new XmlDocument { XmlResolver = null };
         using (var reader = XmlReader.Create(body, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, CloseInput = false })) doc.Load(reader);
         var call = doc.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].ChildNodes.OfType<XmlElement>().First();
         var moid = call["_this", "urn:vim25"] == null ? null : call["_this", "urn:vim25"].InnerText;
         var text = new StringBuilder("<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body>");
         try
         {
            lock (_lock)
            {
               CheckSession(sessionKey);
               var command = s_cli.FirstOrDefault(c => c.Id == moid && string.Equals(c.Wsdl(c.Type) + c.Method, call.LocalName, StringComparison.OrdinalIgnoreCase));
               if (command == null || !HostAgent) throw Faults.Raise(new NotSupported(), "The esxcli method " + call.LocalName + " of " + moid + " is not known.");
               var arguments = call.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName != "_this").GroupBy(e => e.LocalName)
                  .Select(g => new I51.ReflectManagedMethodExecuterSoapArgument { name = g.Key, val = string.Concat(g.Select(e => e.OuterXml)) }).ToArray();
               var result = new XmlDocument { XmlResolver = null };
               result.LoadXml(ExecuteCli(All<HostSystem>().Single(), moid, command.Type + "." + command.Method, arguments).response);
               text.Append("<").Append(call.LocalName).Append("Response xmlns=\"urn:vim25\">");
               foreach (var row in command.Many ? result.DocumentElement.ChildNodes.OfType<XmlElement>() : new[] { result.DocumentElement })
               {
                  text.Append("<returnval>").Append(row.InnerXml.Replace(" xmlns=\"urn:vim25\"", string.Empty)).Append("</returnval>");
               }
               text.Append("</").Append(call.LocalName).Append("Response></soapenv:Body></soapenv:Envelope>");
               reply = text.ToString();
               return 200;
            }
         }
         catch (VimException e)
         {
            reply = text.Append("<soapenv:Fault><faultcode>ServerFaultCode</faultcode><faultstring>").Append(SecurityElement.Escape(e.Message))
               .Append("</faultstring><detail><VimEsxCLICLIFaultFault xmlns=\"urn:vim25\"><errMsg>").Append(SecurityElement.Escape(e.Message)).Append("</errMsg></VimEsxCLICLIFaultFault></detail></soapenv:Fault></soapenv:Body></soapenv:Envelope>").ToString();
            return 500;
         }
      }
   }
}
