/*
 * Models a NAT network service made of a NAT type, a policy and an ordered list of NatRule views.
 * PopulateFromSchemaObject converts each NatRuleType into a NatRule in index order.
 * GetSchemaObject walks the list the same way in reverse, calling each rule's GetSchemaObject so
 * that nested rule bodies are converted as well. The inherited nullable IsEnabled flag is written
 * together with its XML Specified companion.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
    using System.Xml.Serialization;

    using EvteTo.VimAutomation.Cloud.Schema;

    //
    // Summary:
    //     Specifies the service configuration for a Network Address Translation (NAT)
    //     service.
    //
    public class NatService : NetworkService
    {
        private string _natType;
        private string _policy;
        private NatRule[] _natRule;

        internal NatService(NatServiceType schemaObject,
            CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);

            NatServiceType schemaObject =
                (NatServiceType)schemaObjectData;

            _natType = schemaObject.NatType;
            _policy = schemaObject.Policy;
            // A null rule list from the server leaves _natRule untouched; an empty list gives an
            // empty array.
            if (schemaObject.NatRule != null)
            {
                _natRule = new NatRule[schemaObject.NatRule.Length];
                for (int nRindex = 0; nRindex < schemaObject.NatRule.Length; nRindex++)
                {
                    _natRule[nRindex] = ConvertFromSchemaObject<NatRule>(schemaObject.NatRule[nRindex], client);
                }
            }

            AfterUpdateFromServer();
        }

        public NatService()
            : base()
        {
        }

        public string NatType
        {
            get
            {
                return _natType;
            }

            set
            {
                _natType = value;
            }
        }

        public string Policy
        {
            get
            {
                return _policy;
            }

            set
            {
                _policy = value;
            }
        }

        public NatRule[] NatRule
        {
            get
            {
                return _natRule;
            }

            set
            {
                _natRule = value;
            }
        }

        internal override object GetSchemaObject()
        {
            NatServiceType schemaObject = new NatServiceType();
            schemaObject.AnyAttr = AnyAttr;
            if (VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
                for (int i = 0; i < VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
                }
            }


            // IsEnabled is nullable, and the Specified flag tells XmlSerializer whether to emit
            // the element. Example: IsEnabled = null gives IsEnabledSpecified = false and no
            // element, while false gives an explicit false element.
            if (IsEnabled.HasValue)
            {
                schemaObject.IsEnabled = IsEnabled.Value;
                schemaObject.IsEnabledSpecified = true;
            }
            else
            {
                schemaObject.IsEnabledSpecified = false;
            }
            schemaObject.NatType = NatType;
            schemaObject.Policy = Policy;
            // Every entry must be non-null, because each one is dereferenced to get its schema
            // object; the output array keeps the same order and length.
            if (NatRule != null)
            {
                schemaObject.NatRule = new NatRuleType[NatRule.Length];
                for (int i = 0; i < NatRule.Length; i++)
                {
                    schemaObject.NatRule[i] = (NatRuleType)NatRule[i].GetSchemaObject();
                }
            }


            return schemaObject;
        }
    }
}
