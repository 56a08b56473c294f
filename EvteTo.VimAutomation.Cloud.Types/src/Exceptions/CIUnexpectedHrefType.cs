using System;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using VM = EvteTo.VimAutomation.Cloud.Types.Resources.Strings;

namespace EvteTo.VimAutomation.Cloud.Types.V1.Exceptions
{
    /// <summary>
    /// Represents an error that occurs when a href references similar type but is not expected type.
    /// </summary>
    public class CIUnexpectedHrefType : CIException
    {
        private readonly string _href;
        private readonly Type _actualType;
        private readonly Type _expectedType;

        /// <summary>
        /// The error id and the category are fixed as not-found. A null actualType or expectedType
        /// throws NullReferenceException while the message is built, before the base constructor
        /// runs.
        /// </summary>
        public CIUnexpectedHrefType(string href,
                                           Type actualType, Type expectedType)
        : base("Core_CloudImpl_EntityNotFound", VimException.ErrorCategory.ObjectNotFound,
               string.Format(VM.Cloud_Types_UnexpectedHrefType, href, actualType.Name, expectedType.Name ),
               VimException.VimExceptionSeverity.NonCritical, href, null, null, null)
        {
            _href = href;
            _actualType = actualType;
            _expectedType = expectedType;
        }

        /// <summary>
        /// The expected type the api is expecting.
        /// eg CIUser
        /// </summary>
        public Type ExpectedType
        {
            get { return _expectedType; }
        }

        /// <summary>
        /// The actual type the api derived from the href.
        /// eg CIOrg
        /// </summary>
        public Type ActualType
        {
            get { return _actualType; }
        }

        /// <summary>
        /// The href.
        /// </summary>
        public string Href
        {
            get { return _href; }
        }
    }
}
