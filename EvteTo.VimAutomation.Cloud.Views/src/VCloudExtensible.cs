/*
 * Base for views built from a VCloudExtensibleType schema object: PopulateFromSchemaObject keeps
 * its extra XML attributes and turns each extension element into a VCloudExtension view through
 * ConvertFromSchemaObject. Derived views such as Resource call base.PopulateFromSchemaObject
 * first, so these fields are set before their own.
 */
#region

using System;
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;

#endregion

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Base class for all vCloudExtensible objects.
    /// </summary>
    public abstract class VCloudExtensible : SchemaConvertable
    {
        private XmlAttributeCollection _anyAttr;

        private VCloudExtension[] _vCloudExtension;

        #region Init

        internal VCloudExtensible(VCloudExtensibleType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // PopulateFromSchemaObject is virtual, so when a derived constructor reaches this
            // call, the most derived override runs.
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);

            VCloudExtensibleType vCloudExtensible = (VCloudExtensibleType) schemaObjectData;

            AnyAttr = (XmlAttributeCollection) vCloudExtensible.AnyAttr;

            // With no extensions in the schema object, the current VCloudExtension value is kept,
            // not cleared.
            if (vCloudExtensible.VCloudExtension != null)
            {
                VCloudExtension = new EvteTo.VimAutomation.Cloud.Views.VCloudExtension[vCloudExtensible.VCloudExtension.Length];
                for (Int32 i = 0; i < vCloudExtensible.VCloudExtension.Length; i++)
                {
                    // A null schema element becomes a null entry, since ConvertFromSchemaObject
                    // returns default for null input.
                    VCloudExtension[i] =
                        ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.VCloudExtension>(
                            vCloudExtensible.VCloudExtension[i], client);
                }
            }

            AfterUpdateFromServer();
        }

        public VCloudExtensible()
        {
        }

        #endregion

        #region Properties

        public XmlAttributeCollection AnyAttr
        {
            get { return _anyAttr; }
            set { _anyAttr = value; }
        }

        public VCloudExtension[] VCloudExtension
        {
            get { return _vCloudExtension; }
            set { _vCloudExtension = value; }
        }

        #endregion
    }
}
