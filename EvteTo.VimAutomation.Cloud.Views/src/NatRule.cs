/*
 * Wraps a NAT rule that pairs a description with one rule body, stored as Item. Loading turns the
 * schema object's Item into a view through ConvertFromSchemaObject, so the concrete type of Item
 * depends on what that conversion returns. GetSchemaObject reverses the step by asking Item for
 * its own schema object.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
    using System.Xml.Serialization;

    using EvteTo.VimAutomation.Cloud.Schema;

    //
    // Summary:
    //     Derived from Extensible, contains the rule information.
    //
    public class NatRule : VCloudExtensible
    {
        private string _description;
        private VCloudExtensible _item;

        internal NatRule(NatRuleType schemaObject,
            CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);

            NatRuleType schemaObject =
                (NatRuleType)schemaObjectData;

            _description = schemaObject.Description;
            // Typed only as VCloudExtensible; code that reads Item must check for or cast to the
            // concrete rule view it expects.
            _item = ConvertFromSchemaObject<VCloudExtensible>(schemaObject.Item, client);

            AfterUpdateFromServer();
        }

        public NatRule()
            : base()
        {
        }

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }

        public VCloudExtensible Item
        {
            get
            {
                return _item;
            }

            set
            {
                _item = value;
            }
        }

        internal override object GetSchemaObject()
        {
            NatRuleType schemaObject = new NatRuleType();
            schemaObject.AnyAttr = AnyAttr;
            if (VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
                for (int i = 0; i < VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
                }
            }


            schemaObject.Description = Description;
            // A null Item is skipped and the schema object's Item stays null; otherwise
            // Item.GetSchemaObject must return a VCloudExtensibleType, or the cast throws.
            if (Item != null)
            {
                schemaObject.Item = (VCloudExtensibleType)Item.GetSchemaObject();
            }

            return schemaObject;
        }
    }
}
