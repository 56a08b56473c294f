/*
 * Diagnostic partition on a host, exposing the host by id and object, canonical name, diagnostic
 * and storage types, slot count and an active flag.
 */
using System;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    public interface VMHostDiagnosticPartition : VIObjectCore, ExtensionData
    {
        /// <summary>
        /// Marked obsolete in favour of VMHostId; new code should read that property.
        /// </summary>
        [Obsolete("Use VMHostId instead")]
        string HostId { get; }

        string VMHostId { get; }

        VMHost VMHost { get; }
        
        /// <summary>
        /// CanonicalName
        /// </summary>
        string CanonicalName { get; }

        /// <summary>
        /// DiagnosticType
        /// </summary>
        string DiagnosticType { get; }

        /// <summary>
        /// SlotCount
        /// </summary>
        int SlotCount { get; }

        /// <summary>
        /// StorageType
        /// </summary>
        string StorageType { get; }

        /// <summary>
        /// Active
        /// </summary>
        bool Active { get; }
    }
}
