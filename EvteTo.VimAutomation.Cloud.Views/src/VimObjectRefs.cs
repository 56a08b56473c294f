/*
 * Wraps an array of VimObjectRefType schema entries as a view property. Each element is converted
 * to a VimObjectRef view on Get and back again in GetSchemaObject. Index order and length carry
 * over both ways, and a null array stays null.
 */
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class VimObjectRefs : SchemaConvertable
    {
        private VimObjectRef[] _vimObjectRef;

        /// <summary>
        /// constructor with Schema object used for Get operations
        /// </summary>
        /// <param name="schemaObject">EvteTo.VimAutomation.Cloud.Schema.VimObjectRefsType</param>
        /// <param name="client">may not be null</param>
        internal VimObjectRefs(VimObjectRefType[] schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // An empty schema array yields an empty view array, and a null one leaves VimObjectRef
            // null.
            if (schemaObject != null)
            {
                _vimObjectRef = new VimObjectRef[schemaObject.Length];
                for (int i = 0; i < schemaObject.Length; i++)
                {
                    _vimObjectRef[i] = ConvertFromSchemaObject<VimObjectRef>(schemaObject[i], client);
                }
            }
        }

        /// <summary>constuctor for new object creation. </summary>
        public VimObjectRefs()
        {
        }


        public VimObjectRef[] VimObjectRef
        {
            get { return _vimObjectRef; }
            set { _vimObjectRef = value; }
        }

        internal override object GetSchemaObject()
        {
            VimObjectRefType[] refsType = null;
            if (VimObjectRef != null)
            {
                refsType = new VimObjectRefType[VimObjectRef.Length];
                for (int i = 0; i < VimObjectRef.Length; i++)
                {
                    // Each entry must be non-null. For example, two refs produce a two-element
                    // VimObjectRefType array in the same order.
                    refsType[i] = (VimObjectRefType)VimObjectRef[i].GetSchemaObject();
                }
            }
            return refsType;
        }
    }
}
