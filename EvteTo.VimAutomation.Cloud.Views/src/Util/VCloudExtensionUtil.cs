/*
 * Pulls typed objects out of the untyped XML carried in vCloud extension elements. Both methods
 * scan every element of every extension and keep those whose local name equals the C# view type's
 * name. Each kept element's outer XML is deserialized into the schema type with the client's
 * XmlSerializableHttpMessageConverter, and each non-null result is wrapped in a view bound to the
 * client.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.IO;
using System.Xml;
using System.Linq;
using Originals = EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views.Util
{
    public static class VCloudExtensionUtil
    {
        public static IList<VmVimInfo> GetVmVimInfo(VCloudExtension[] vCloudExtensions, CloudClient client)
        {
            // A null extension array gives an empty list rather than null; matches are added in
            // extension order, and within each extension in element order.
            IList<VmVimInfo> output = new List<VmVimInfo>();
            if (vCloudExtensions != null)
            {
                foreach (var vci in vCloudExtensions)
                {
                    foreach (System.Xml.XmlElement node in vci.Any)
                    {
                        // Only the local name is compared, so an element named VmVimInfo is
                        // deserialized whatever namespace or prefix it carries.
                        if (node.LocalName == typeof(VmVimInfo).Name)
                        {
                            using (XmlReader xmlReader = XmlReader.Create(new StringReader(node.OuterXml)))
                            {
                                Originals.VmVimInfoType result = client.XmlSerializableHttpMessageConverter.ConvertFromXml<Originals.VmVimInfoType>(xmlReader);
                                if (result != null)
                                {
                                    output.Add(new VmVimInfo(result, client));
                                }
                            }
                        }
                    }
                }
            }
            return output;
        }

        public static IList<VimObjectRef> GetVimObjectRef(VCloudExtension[] vCloudExtensions, CloudClient client)
        {
            IList<VimObjectRef> output = new List<VimObjectRef>();
            if (vCloudExtensions != null)
            {
                foreach (var vci in vCloudExtensions)
                {
                    foreach (System.Xml.XmlElement node in vci.Any)
                    {
                        if (node.LocalName == typeof(VimObjectRef).Name)
                        {
                            // Each element is read through its own reader over its outer XML, so
                            // deserialization sees only that element; a null result is skipped
                            // rather than added.
                            using (XmlReader xmlReader = XmlReader.Create(new StringReader(node.OuterXml)))
                            {
                                Originals.VimObjectRefType result = client.XmlSerializableHttpMessageConverter.ConvertFromXml<Originals.VimObjectRefType>(xmlReader);
                                if (result != null)
                                {
                                    output.Add(new VimObjectRef(result, client));
                                }
                            }
                        }
                    }
                }
            }            
            return output;
        }
    }
}
