using System.Collections.Generic;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;


namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// The schema stores the protocols as parallel Items and ItemsElementName arrays. This view
    /// exposes them as one nullable flag per protocol.
    /// </summary>
    public class FirewallRuleTypeProtocols : SchemaConvertable
    {
        private bool? _any;
        private bool? _icmp;
        private bool? _tcp;
        private bool? _udp;

        /// <summary>
        /// constructor with Schema object used for Get operations
        /// </summary>
        /// <param name="schemaObject">EvteTo.VimAutomation.Cloud.Schema.FirewallRuleTypeProtocols</param>
        /// <param name="client">may not be null</param>
        internal FirewallRuleTypeProtocols(EvteTo.VimAutomation.Cloud.Schema.FirewallRuleTypeProtocols schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // Items[i] is tagged by ItemsElementName[i], so both arrays are read with the same
            // index. If a name appears twice, the later entry wins.
            if (schemaObject.Items != null)
            {
                for (int i = 0; i < schemaObject.Items.Length; i++)
                {
                    if (schemaObject.ItemsElementName[i] == ItemsChoiceType.Any)
                    {
                        Any = schemaObject.Items[i];
                    }
                    if (schemaObject.ItemsElementName[i] == ItemsChoiceType.Icmp)
                    {
                        Icmp = schemaObject.Items[i];
                    }
                    if (schemaObject.ItemsElementName[i] == ItemsChoiceType.Tcp)
                    {
                        Tcp = schemaObject.Items[i];
                    }
                    if (schemaObject.ItemsElementName[i] == ItemsChoiceType.Udp)
                    {
                        Udp = schemaObject.Items[i];
                    }
                }
            }
        }

        /// <summary>constuctor for new object creation. </summary>
        public FirewallRuleTypeProtocols()
        {
        }

        /// <summary>
        ///The Any element represents TCP, UDP, and ICMP.          
        /// </summary>
        public bool? Any
        {
            get { return _any; }
            set { _any = value; }

        }

        /// <summary>
        /// The Icmp element represents the ICMP protocol.
        /// </summary>
        public bool? Icmp
        {
            get { return _icmp; }
            set { _icmp = value; }
        }
        /// <summary>
        /// The Tcp element represents the TCP protocol.
        /// </summary>
        public bool? Tcp
        {
            get { return _tcp; }
            set { _tcp = value; }
        }
        /// <summary>
        /// The Udp element represents the UDP protocol.
        /// </summary>
        public bool? Udp
        {
            get { return _udp; }
            set { _udp = value; }
        }

        /// <summary>
        /// A protocol is written whenever its flag is non-null. It is written with the flag's value,
        /// so a flag set to false adds that protocol to the output as false.
        /// </summary>
        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.FirewallRuleTypeProtocols firewallRuleTypeProtocols = new EvteTo.VimAutomation.Cloud.Schema.FirewallRuleTypeProtocols();

            List<ItemsChoiceType> itemElements = new List<ItemsChoiceType>();

            if (Any != null)
                itemElements.Add(ItemsChoiceType.Any);
            if (Icmp != null)
                itemElements.Add(ItemsChoiceType.Icmp);
            if (Tcp != null)
                itemElements.Add(ItemsChoiceType.Tcp);
            if (Udp != null)
                itemElements.Add(ItemsChoiceType.Udp);

            // Both arrays are always created, even when no flag is set, so a view with no flags
            // yields two empty arrays rather than null.
            firewallRuleTypeProtocols.Items = new bool[itemElements.Count];
            firewallRuleTypeProtocols.ItemsElementName = new ItemsChoiceType[itemElements.Count];
            
            for (int i = 0; i < itemElements.Count; i++)
            {
                firewallRuleTypeProtocols.ItemsElementName[i] = itemElements[i];
                firewallRuleTypeProtocols.Items[i] = (itemElements[i] == ItemsChoiceType.Any ? Any : itemElements[i] == ItemsChoiceType.Icmp ? Icmp : itemElements[i] == ItemsChoiceType.Tcp ? Tcp : Udp).Value;
            }
            return firewallRuleTypeProtocols;
        }
    }
}
