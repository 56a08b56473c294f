using System;
using Sdk = EvteTo.VimAutomation.Sdk.Interop.V1;
using Types = EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Types.V1.StringWrapper
{
    /// <summary>
    /// Class that represents the object returned by a cloud GET request.
    /// It is a string wrapper class containing the raw xml data for the request.
    /// </summary>
    public class StringWrapperImpl : Sdk.Interop.V1.StringWrapper, EvteTo.VimAutomation.Sdk.Interop.VersionedObjectInterop
    {
        
        #region Public methods
        /// <summary>
        /// The init CTOR of this class.
        /// </summary>
        /// <param name="str"></param>
        public StringWrapperImpl(string str)
        {
            // The raw response text is stored as given, and null is allowed.
            _str = str;
        }

        /// <summary>
        /// The string data wrapped by this class.
        /// </summary>
        public string String { get { return _str; } }
        #endregion

        #region Properties
        public object ExtendedInfo
        {
            get { return (_extendedInfo); }
            set { _extendedInfo = value; }
        }
        #endregion


        /// <summary>
        /// This does no conversion and returns this instance cast to T. It throws
        /// InvalidCastException if the instance is not a T.
        /// </summary>
        public T ConvertToVersion<T>()
        {
            return (T)(Object)this;
        }

        public bool IsConvertableTo(Type toType)
        {
            // A type is convertible only if this instance already is that type, which keeps it
            // consistent with ConvertToVersion.
            return toType.IsInstanceOfType(this);
        }


        private readonly string _str;
        private object _extendedInfo;
    }
}
