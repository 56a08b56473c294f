using System;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    public class MoCacheEqualityComparer : IEqualityComparer<ManagedObjectReference>
    {
        #region IEqualityComparer<ManagedObjectReference> Members

        /// <summary>
        /// Two references are equal only when both Type and Value match. Null arguments throw.
        /// </summary>
        public bool Equals(ManagedObjectReference moRef1, ManagedObjectReference moRef2)
        {
           return moRef1.Type == moRef2.Type && moRef1.Value == moRef2.Value;
        }

        /// <summary>
        /// Returns the hash based only on the Id (Value) of the MoRef
        /// </summary>
        /// <param name="moRef">Input MoRef Object</param>
        /// <returns>Hash based on the Value property</returns>
        public int GetHashCode(ManagedObjectReference moRef)
        {
           // Equal references always share a Value, so this hash agrees with Equals. References
           // that differ only in Type share a bucket, which is allowed.
           return moRef.Value.GetHashCode();
        }

        #endregion
    }
}
