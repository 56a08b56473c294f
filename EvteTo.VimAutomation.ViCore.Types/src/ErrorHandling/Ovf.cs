/*
 * Defines a family of OVF error types that carry the details of a failure. Each type takes the
 * same twelve leading constructor arguments and passes them on unchanged to its base type. Some
 * also pass a line number, element or attribute name, and store one to three extra values of their
 * own. Every extra value has a read/write property with no checks, so any string, including null,
 * is stored and returned as given. Some types add no state at all and are told apart only by their
 * type. Several inherit from types in this file, such as OvfInvalidValue and
 * OvfUnsupportedPackage, so one type test can match a whole subtree.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Adds a boundary string on top of the line number and element name that OvfElement receives,
    /// so a duplicated element is reported with where it was found and the boundary value involved.
    /// </summary>
    public class OvfDuplicatedElementBoundary : OvfElement
    {
        /// <summary>
        /// Holds the boundary text exactly as passed to the constructor or the setter; nothing here
        /// parses or checks it.
        /// </summary>
        private string _boundary;
        /// <summary>
        /// Forwards the twelve common arguments, then lineNumber and name, to OvfElement in that
        /// order. Only boundary is kept locally. The base constructor runs before this body, so
        /// _boundary is still null while the base constructor is running.
        /// </summary>
        public OvfDuplicatedElementBoundary(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string name, string boundary) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, name)
        {
            this._boundary = boundary;
        }
        /// <summary>
        /// Read/write with no validation: assigning null or an empty string after construction
        /// replaces the stored boundary, and the getter returns it unchanged.
        /// </summary>
        public string Boundary
        {
            get
            {
                return this._boundary;
            }
            set
            {
                this._boundary = value;
            }
        }
    }

    /// <summary>
    /// Reports a duplicated property identifier during export. It adds only the fqid string, and no
    /// line number, because its base constructor takes just the twelve common arguments.
    /// </summary>
    public class OvfDuplicatedPropertyIdExport : OvfExport
    {
        /// <summary>
        /// Stores the identifier text given at construction; later assignments through Fqid
        /// overwrite it.
        /// </summary>
        private string _fqid;
        /// <summary>
        /// Passes all twelve common arguments to OvfExport without change and stores fqid last.
        /// Nothing checks it, so a null fqid is kept as null.
        /// </summary>
        public OvfDuplicatedPropertyIdExport(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string fqid) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._fqid = fqid;
        }
        /// <summary>
        /// Plain accessor over _fqid; the setter allows the identifier to be changed after
        /// construction, for example when a caller fills in details later.
        /// </summary>
        public string Fqid
        {
            get
            {
                return this._fqid;
            }
            set
            {
                this._fqid = value;
            }
        }
    }

    /// <summary>
    /// Adds no fields; the constructor passes its twelve arguments straight through, so this type
    /// is identified only by its type.
    /// </summary>
    public class OvfDuplicatedPropertyIdImport : OvfExport
    {
        public OvfDuplicatedPropertyIdImport(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }

    /// <summary>
    /// Adds the offending value as text to the line number and element name held by OvfElement.
    /// </summary>
    public class OvfElementInvalidValue : OvfElement
    {
        /// <summary>
        /// The raw value as text, kept as given; no conversion or trimming takes place.
        /// </summary>
        private string _value;
        /// <summary>
        /// Sends the twelve common arguments plus lineNumber and name to OvfElement, then keeps
        /// value. The value parameter shadows nothing here, because the field is reached through
        /// this._value.
        /// </summary>
        public OvfElementInvalidValue(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string name, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, name)
        {
            this._value = value;
        }
        /// <summary>
        /// Setter writes straight to _value, so the reported value can be replaced or cleared to
        /// null after construction.
        /// </summary>
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }

    /// <summary>
    /// Adds no state beyond OvfExport; its constructor is a pure pass-through of the twelve common
    /// arguments.
    /// </summary>
    public class OvfExportFailed : OvfExport
    {
        public OvfExportFailed(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }

    /// <summary>
    /// Adds no state beyond OvfImport; it is told apart from sibling import errors only by its
    /// type.
    /// </summary>
    public class OvfHardwareCheck : OvfImport
    {
        public OvfHardwareCheck(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }

    /// <summary>
    /// Derives from OvfConstraint, whose constructor takes a line number and name after the twelve
    /// common arguments. The value string is the only thing stored here.
    /// </summary>
    public class OvfHostResourceConstraint : OvfConstraint
    {
        private string _value;
        /// <summary>
        /// Argument order is the common twelve, then lineNumber, name and value. name and value are
        /// both strings, so swapping them compiles without error and silently mixes up the two
        /// fields.
        /// </summary>
        public OvfHostResourceConstraint(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string name, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, name)
        {
            this._value = value;
        }
        /// <summary>
        /// Unchecked accessor over _value; null is kept and returned as is.
        /// </summary>
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }

    /// <summary>
    /// Carries a property name and the value text that went with it. It has no line number, since
    /// OvfSystemFault receives only the twelve common arguments.
    /// </summary>
    public class OvfHostValueNotParsed : OvfSystemFault
    {
        /// <summary>
        /// Name of the host property involved, as given.
        /// </summary>
        private string _property;
        /// <summary>
        /// Text of the host value, as given; it is stored as a string and never converted.
        /// </summary>
        private string _value;
        /// <summary>
        /// property comes before value in the parameter list. Both are strings, so a call with the
        /// two swapped still compiles and stores them in the wrong fields.
        /// </summary>
        public OvfHostValueNotParsed(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string property, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._property = property;
            this._value = value;
        }
        /// <summary>
        /// Independent of Value; setting one leaves the other unchanged.
        /// </summary>
        public string Property
        {
            get
            {
                return this._property;
            }
            set
            {
                this._property = value;
            }
        }
        /// <summary>
        /// Read/write with no checks on the stored text.
        /// </summary>
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }

    /// <summary>
    /// Adds nothing to OvfImport; the constructor forwards its twelve arguments as received.
    /// </summary>
    public class OvfImportFailed : OvfImport
    {
        public OvfImportFailed(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }

    /// <summary>
    /// Adds nothing to OvfSystemFault and is told apart only by its type.
    /// </summary>
    public class OvfInternalError : OvfSystemFault
    {
        public OvfInternalError(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }

    /// <summary>
    /// Adds the offending value to the line number, element name and attribute name held by
    /// OvfAttribute. It is the base of four types in this file: OvfInvalidValueConfiguration,
    /// OvfInvalidValueEmpty, OvfInvalidValueFormatMalformed and OvfInvalidValueReference.
    /// </summary>
    public class OvfInvalidValue : OvfAttribute
    {
        /// <summary>
        /// The value as text; subclasses have no copy of their own and read and write it through
        /// Value.
        /// </summary>
        private string _value;
        /// <summary>
        /// Sixteen parameters: the common twelve, then lineNumber, elementName and attributeName,
        /// which go to OvfAttribute, and value, which is kept here. elementName, attributeName and
        /// value are all strings, so their order must be kept by every caller and subclass.
        /// </summary>
        public OvfInvalidValue(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string elementName, string attributeName, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, elementName, attributeName)
        {
            this._value = value;
        }
        /// <summary>
        /// Shared by all four subclasses; because it is not virtual, no subclass changes how it is
        /// stored or read.
        /// </summary>
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }

    /// <summary>
    /// Adds no state; its constructor passes all sixteen arguments to OvfInvalidValue. A type test
    /// for OvfInvalidValue also matches this type, so code that handles it differently must test
    /// for it first.
    /// </summary>
    public class OvfInvalidValueConfiguration : OvfInvalidValue
    {
        public OvfInvalidValueConfiguration(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string elementName, string attributeName, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, elementName, attributeName, value)
        {
        }
    }

    /// <summary>
    /// Adds no state and passes value through like its siblings; nothing in this constructor looks
    /// at what value contains.
    /// </summary>
    public class OvfInvalidValueEmpty : OvfInvalidValue
    {
        public OvfInvalidValueEmpty(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string elementName, string attributeName, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, elementName, attributeName, value)
        {
        }
    }

    /// <summary>
    /// Pure pass-through of the sixteen OvfInvalidValue arguments; only the type distinguishes it.
    /// </summary>
    public class OvfInvalidValueFormatMalformed : OvfInvalidValue
    {
        public OvfInvalidValueFormatMalformed(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string elementName, string attributeName, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, elementName, attributeName, value)
        {
        }
    }

    /// <summary>
    /// Same shape as the other OvfInvalidValue subclasses: no fields, every argument forwarded
    /// unchanged in the same order.
    /// </summary>
    public class OvfInvalidValueReference : OvfInvalidValue
    {
        public OvfInvalidValueReference(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string elementName, string attributeName, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, elementName, attributeName, value)
        {
        }
    }

    /// <summary>
    /// Keeps a line number that may be null and passes only the twelve common arguments to
    /// OvfFault. Four types here derive from it directly: OvfInvalidVmName, OvfNoHostNic,
    /// OvfUnsupportedElement and OvfNoSupportedHardwareFamily. OvfNoSpaceOnController derives from
    /// it through OvfUnsupportedElement.
    /// </summary>
    public class OvfUnsupportedPackage : OvfFault
    {
        /// <summary>
        /// Nullable, unlike the int line numbers passed to OvfElement, OvfAttribute, OvfConstraint
        /// and OvfInvalidPackage elsewhere in this file, so null here can stand for no line being
        /// given.
        /// </summary>
        private Nullable<int> _lineNumber;
        /// <summary>
        /// lineNumber is stored here rather than passed down, because OvfFault takes only the
        /// twelve common arguments.
        /// </summary>
        public OvfUnsupportedPackage(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, Nullable<int> lineNumber) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._lineNumber = lineNumber;
        }
        /// <summary>
        /// Readers must check HasValue or compare with null: reading .Value on a null line number
        /// throws InvalidOperationException.
        /// </summary>
        public Nullable<int> LineNumber
        {
            get
            {
                return this._lineNumber;
            }
            set
            {
                this._lineNumber = value;
            }
        }
    }

    /// <summary>
    /// Adds the name string to the nullable line number kept by OvfUnsupportedPackage.
    /// </summary>
    public class OvfInvalidVmName : OvfUnsupportedPackage
    {
        private string _name;
        /// <summary>
        /// Forwards the twelve common arguments and lineNumber to OvfUnsupportedPackage, then
        /// stores name here.
        /// </summary>
        public OvfInvalidVmName(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, Nullable<int> lineNumber, string name) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber)
        {
            this._name = name;
        }
        /// <summary>
        /// Unchecked accessor; the name can be replaced after construction.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
    }

    /// <summary>
    /// Holds an integer OVF identifier and two description strings: one for the OVF side and one
    /// for the target side. It has no line number.
    /// </summary>
    public class OvfMappedOsId : OvfImport
    {
        /// <summary>
        /// A plain int, so it always has a value; it is 0 only if 0 was passed or assigned, never
        /// because it was left out.
        /// </summary>
        private int _ovfId;
        private string _ovfDescription;
        private string _targetDescription;
        /// <summary>
        /// The three trailing parameters map in order to _ovfId, _ovfDescription and
        /// _targetDescription. The two descriptions are both strings, so swapping them at a call
        /// site is not caught by the compiler.
        /// </summary>
        public OvfMappedOsId(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int ovfId, string ovfDescription, string targetDescription) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._ovfId = ovfId;
            this._ovfDescription = ovfDescription;
            this._targetDescription = targetDescription;
        }
        /// <summary>
        /// Setter accepts any int, negative values included, with no range check.
        /// </summary>
        public int OvfId
        {
            get
            {
                return this._ovfId;
            }
            set
            {
                this._ovfId = value;
            }
        }
        /// <summary>
        /// Description text for the OVF side, stored and returned unchanged.
        /// </summary>
        public string OvfDescription
        {
            get
            {
                return this._ovfDescription;
            }
            set
            {
                this._ovfDescription = value;
            }
        }
        /// <summary>
        /// Description text for the target side, independent of OvfDescription.
        /// </summary>
        public string TargetDescription
        {
            get
            {
                return this._targetDescription;
            }
            set
            {
                this._targetDescription = value;
            }
        }
    }

    /// <summary>
    /// Adds no state; line number, element name and attribute name all go to OvfAttribute
    /// unchanged.
    /// </summary>
    public class OvfMissingAttribute : OvfAttribute
    {
        public OvfMissingAttribute(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string elementName, string attributeName) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, elementName, attributeName)
        {
        }
    }

    /// <summary>
    /// Adds no state to OvfElement, but it is the base of OvfMissingElementNormalBoundary, so a
    /// type test for it also matches that type.
    /// </summary>
    public class OvfMissingElement : OvfElement
    {
        public OvfMissingElement(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string name) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, name)
        {
        }
    }

    /// <summary>
    /// Adds its own boundary string. It is a separate field from the one in
    /// OvfDuplicatedElementBoundary, and the two types share no base that exposes Boundary, so code
    /// that reads a boundary must handle each type on its own.
    /// </summary>
    public class OvfMissingElementNormalBoundary : OvfMissingElement
    {
        private string _boundary;
        /// <summary>
        /// Passes the common twelve plus lineNumber and name to OvfMissingElement, which forwards
        /// them to OvfElement, then keeps boundary here.
        /// </summary>
        public OvfMissingElementNormalBoundary
            (string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string name, string boundary) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, name)
        {
            this._boundary = boundary;
        }
        /// <summary>
        /// Unchecked read/write over _boundary.
        /// </summary>
        public string Boundary
        {
            get
            {
                return this._boundary;
            }
            set
            {
                this._boundary = value;
            }
        }
    }

    /// <summary>
    /// Holds a name string and an integer resource type. It has no line number, since OvfImport
    /// receives only the twelve common arguments.
    /// </summary>
    public class OvfMissingHardware : OvfImport
    {
        private string _name;
        /// <summary>
        /// Integer as given; nothing here maps or checks its range.
        /// </summary>
        private int _resourceType;
        /// <summary>
        /// name is stored before resourceType; the two have different types, so swapping them at a
        /// call site does not compile.
        /// </summary>
        public OvfMissingHardware
            (string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string name, int resourceType) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._name = name;
            this._resourceType = resourceType;
        }
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
        /// <summary>
        /// Setter accepts any int with no check.
        /// </summary>
        public int ResourceType
        {
            get
            {
                return this._resourceType;
            }
            set
            {
                this._resourceType = value;
            }
        }
    }

    /// <summary>
    /// Adds no state; it only forwards the twelve common arguments and the nullable line number to
    /// OvfUnsupportedPackage.
    /// </summary>
    public class OvfNoHostNic : OvfUnsupportedPackage
    {
        public OvfNoHostNic(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, Nullable<int> lineNumber) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber)
        {
        }
    }

    /// <summary>
    /// Adds an element name to OvfUnsupportedPackage and is the base of OvfNoSpaceOnController,
    /// which inherits this Name property.
    /// </summary>
    public class OvfUnsupportedElement : OvfUnsupportedPackage
    {
        private string _name;
        /// <summary>
        /// lineNumber goes on to OvfUnsupportedPackage, and name stays in this type.
        /// </summary>
        public OvfUnsupportedElement(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, Nullable<int> lineNumber, string name) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber)
        {
            this._name = name;
        }
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
    }

    /// <summary>
    /// Adds a parent string on top of the name and line number from its bases. With lineNumber 42,
    /// name "disk" and parent "ctrl", OvfUnsupportedPackage stores 42 in LineNumber,
    /// OvfUnsupportedElement stores "disk" in Name, and this type stores "ctrl" in Parent.
    /// </summary>
    public class OvfNoSpaceOnController : OvfUnsupportedElement
    {
        private string _parent;
        /// <summary>
        /// Constructor chain: this base call runs OvfUnsupportedElement, which calls
        /// OvfUnsupportedPackage, which calls OvfFault with the twelve common arguments. The bodies
        /// then run from the deepest base outward, ending with the assignment to _parent here.
        /// </summary>
        public OvfNoSpaceOnController(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, Nullable<int> lineNumber, string name, string parent) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, name)
        {
            this._parent = parent;
        }
        /// <summary>
        /// Read/write over _parent with no checks; changing it does not affect Name.
        /// </summary>
        public string Parent
        {
            get
            {
                return this._parent;
            }
            set
            {
                this._parent = value;
            }
        }
    }

    /// <summary>
    /// Adds a version string to the nullable line number kept by OvfUnsupportedPackage.
    /// </summary>
    public class OvfNoSupportedHardwareFamily : OvfUnsupportedPackage
    {
        private string _version;
        /// <summary>
        /// version is stored as given; nothing here parses or compares it.
        /// </summary>
        public OvfNoSupportedHardwareFamily(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, Nullable<int> lineNumber, string version) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber)
        {
            this._version = version;
        }
        public string Version
        {
            get
            {
                return this._version;
            }
            set
            {
                this._version = value;
            }
        }
    }

    /// <summary>
    /// Holds a type string and a value string. Its line number is an int passed to
    /// OvfInvalidPackage, not a Nullable&lt;int&gt; like the one in OvfUnsupportedPackage. It is
    /// the base of OvfPropertyNetwork.
    /// </summary>
    public class OvfProperty : OvfInvalidPackage
    {
        private string _type;
        private string _value;
        /// <summary>
        /// type then value, both strings, after lineNumber; a call that swaps the two still
        /// compiles but stores each in the wrong field.
        /// </summary>
        public OvfProperty(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string type, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber)
        {
            this._type = type;
            this._value = value;
        }
        /// <summary>
        /// Returns the stored type text as given; it is not a .NET Type object.
        /// </summary>
        public string Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
        /// <summary>
        /// Independent of Type; setting one leaves the other unchanged.
        /// </summary>
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }

    /// <summary>
    /// Holds the same type and value pair as OvfProperty but derives from OvfExport and has no line
    /// number. The two types share no base that exposes these fields, so code reading them must
    /// handle each type on its own.
    /// </summary>
    public class OvfPropertyExport : OvfExport
    {
        private string _type;
        private string _value;
        /// <summary>
        /// The twelve common arguments go to OvfExport, and type and value are kept here in that
        /// order.
        /// </summary>
        public OvfPropertyExport(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string type, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._type = type;
            this._value = value;
        }
        /// <summary>
        /// Stored text only, with no validation.
        /// </summary>
        public string Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
        /// <summary>
        /// Stored text only; null is kept and returned as is.
        /// </summary>
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }

    /// <summary>
    /// Adds no state; all fifteen arguments go to OvfProperty unchanged, so Type and Value come
    /// from that base, and a type test for OvfProperty also matches this type.
    /// </summary>
    public class OvfPropertyNetwork : OvfProperty
    {
        public OvfPropertyNetwork(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int lineNumber, string type, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, type, value)
        {
        }
    }
}
