/*
 * Views one configuration entry of an OVF deployment option section: its id, whether it is the
 * default, extra XML attributes, and localized label and description messages. Unlike the
 * extensible views, it keeps its own attribute collection and converts it from and to the schema's
 * attribute array with explicit casts. PopulateFromSchemaObject and GetSchemaObject mirror each
 * other field for field.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{

    public class DeploymentOptionSection_TypeConfiguration : SchemaConvertable
    {
        private string _id;
        private bool _default;
        private XmlAttributeCollection _anyAttr;
        private OvfMsg _label;
        private OvfMsg _description;

        internal DeploymentOptionSection_TypeConfiguration(EvteTo.VimAutomation.Cloud.Schema.DeploymentOptionSection_TypeConfiguration schemaObject, CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }


        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.DeploymentOptionSection_TypeConfiguration schemaObject = (EvteTo.VimAutomation.Cloud.Schema.DeploymentOptionSection_TypeConfiguration)schemaObjectData;

            _id = schemaObject.id;

            // @default is the C# escape for a member named with the keyword default. The value is
            // a plain bool and is always copied.
            _default = schemaObject.@default;

            _anyAttr = (XmlAttributeCollection)schemaObject.AnyAttr;

            // Label and Description each become an OvfMsg view; GetSchemaObject turns them back
            // into Msg_Type objects.
            _label = ConvertFromSchemaObject<OvfMsg>(schemaObject.Label, client);
            _description = ConvertFromSchemaObject<OvfMsg>(schemaObject.Description, client);
            AfterUpdateFromServer();
        }

        public DeploymentOptionSection_TypeConfiguration()
        {
        }


        // id
        public string Id
        {
            set { _id = value; }
            get { return _id; }
        }


        // default
        public bool Default
        {
            set { _default = value; }
            get { return _default; }
        }


        // AnyAttr
        public XmlAttributeCollection AnyAttr
        {
            set { _anyAttr = value; }
            get { return _anyAttr; }
        }


        // Label
        public OvfMsg Label
        {
            set { _label = value; }
            get { return _label; }
        }


        // Description
        public OvfMsg Description
        {
            set { _description = value; }
            get { return _description; }
        }


        internal override System.Object GetSchemaObject()
        {

            var result = new EvteTo.VimAutomation.Cloud.Schema.DeploymentOptionSection_TypeConfiguration();
            // Id and Default are always written. Label and Description below are converted only
            // when present, so a null message leaves its schema member unset.
            result.id = Id;
            result.@default = Default;
            result.AnyAttr = (System.Xml.XmlAttribute[])AnyAttr;

            if (Label != null)
            {
                result.Label = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)Label.GetSchemaObject();
            }

            if (Description != null)
            {
                result.Description = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)Description.GetSchemaObject();
            }

            return result;
        }
    }
}
