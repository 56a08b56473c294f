/*
 * Extension and static helpers convert between string ids and managed object references, in both
 * the current Vim API form and the aliased InternalVimApi_50 form. Conversion to a reference
 * splits the id into type and value through MoHelper; conversion back joins them with a hyphen.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using InternalVimApi_50 = InternalVimApi_51;
using MoHelper = EvteTo.VimAutomation.Sdk.Util10.MoHelper;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
    static class InteropHelper
    {
        #region Public Static Methods
        public static ManagedObjectReference ConvertToMoRef(this string id)
        {
            string type;
            string value;
            MoHelper.GetTypeAndValueById(id, out type, out value);
            return new ManagedObjectReference { Type = type, Value = value};
        }

        /// <summary>
        /// Converts each id in order, so the returned array lines up index by index with idList.
        /// </summary>
        public static ManagedObjectReference[] ConvertToMoRef(string[] idList)
        {
            List<ManagedObjectReference> moRefs = new List<ManagedObjectReference>();
            foreach (string id in idList)
            {
                moRefs.Add(ConvertToMoRef(id));
            }
            return moRefs.ToArray();
        }

        public static InternalVimApi_50.ManagedObjectReference ConvertToMoRef50(string id)
        {
            string type;
            string value;
            MoHelper.GetTypeAndValueById(id, out type, out value);
            return new InternalVimApi_50.ManagedObjectReference { type = type, Value = value };
        }


        public static ManagedObjectReference ConvertUidToMoRef(string uid)
        {
            // Strips the uid down to its RDN value with DistinguishedName.GetRdnValue and converts
            // that as a plain id.
            return ConvertToMoRef(DistinguishedName.GetRdnValue(uid));
        }

        public static string ConvertToStringId(this ManagedObjectReference moRef)
        {
            // A null reference yields an empty string, not null.
            return (moRef == null ? "" : GetIdByTypeAndValue(moRef.Type, moRef.Value));
        }

        public static string ConvertToStringId(InternalVimApi_50.ManagedObjectReference moRef)
        {
            return (moRef == null ? "" : GetIdByTypeAndValue(moRef.type, moRef.Value));
        }

        private static string GetIdByTypeAndValue(string type, string value)
        {
            if (type == null) // not likely, but for defensive purposes
            {
                return value;
            }
            // For example, type HostSystem and value host-10 give HostSystem-host-10.
            return type + "-" + value;
        }

        #endregion
    }
}
