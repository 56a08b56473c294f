/*
 * Defines exception types for OVF faults and for one patch fault. Each class is a thin subclass of
 * another fault type. Every constructor takes the same twelve leading values (error id, category,
 * message, severity, target, inner exception, recommended action, connection id, dynamic type,
 * dynamic properties, fault cause, fault messages) and forwards them by position to its base. Some
 * also forward base-specific extras such as a line number or a device object. Any remaining
 * parameters go into private fields that plain read/write properties expose. There is no shared
 * state and no required call order: construct the fault, then read or overwrite its properties.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    #region Type: OvfPropertyNetworkExport

    /// <summary>
    /// Extends OvfExport with one extra string. The constructor passes the twelve shared values to
    /// the base by position, in the order it receives them. Any change to the base signature must
    /// therefore be matched slot by slot. Several slots are strings (message, recommendedAction,
    /// connectionId, dynamicType), so a swap between two of them would still compile.
    /// </summary>
    public class OvfPropertyNetworkExport 
      : OvfExport
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _network;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfPropertyNetworkExport(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            string network
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
           // The network string is kept exactly as passed, including null or empty. Nothing here
           // checks it, and after construction only the Network property reads or replaces it.
           _network = network;
        }
        #region Exception Properties
        /// <summary>
        /// The property does no validation. The setter simply overwrites the field, so a later
        /// handler sees whatever value was last assigned, which may not be the constructor
        /// argument.
        /// </summary>
        public string Network
        {
            get { return _network; }
            set { _network = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfPropertyQualifier

    /// <summary>
    /// Derives from OvfProperty. After the twelve shared values, it forwards the three values that
    /// base takes: lineNumber as a non-nullable int, then type and value. Both type and value are
    /// strings passed by position, so swapping them at a call site would compile and store each in
    /// the other's slot. The only value this class holds itself is the qualifier.
    /// </summary>
    public class OvfPropertyQualifier 
      : OvfProperty
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _qualifier;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfPropertyQualifier(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            int lineNumber,
            string type,
            string value,
            string qualifier
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, type, value)
        {
           // Stores the qualifier as given. Null or empty is accepted, and nothing compares it
           // with the type or value passed to the base.
           _qualifier = qualifier;
        }
        #region Exception Properties
        /// <summary>
        /// Reads or replaces only this class's qualifier. Writing it leaves the line number, type
        /// and value held by OvfProperty unchanged.
        /// </summary>
        public string Qualifier
        {
            get { return _qualifier; }
            set { _qualifier = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfPropertyQualifierDuplicate

    /// <summary>
    /// Has the same parameter list and base call as OvfPropertyQualifier, but it is a separate
    /// direct subclass of OvfProperty with its own _qualifier field. A catch clause or type test
    /// for OvfPropertyQualifier therefore does not match this type; the two share only the
    /// OvfProperty base.
    /// </summary>
    public class OvfPropertyQualifierDuplicate 
      : OvfProperty
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _qualifier;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfPropertyQualifierDuplicate(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            int lineNumber,
            string type,
            string value,
            string qualifier
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, type, value)
        {
           // Records the qualifier string and nothing more. No check here looks for other
           // qualifiers or duplicates, so a caller may pass any string, including null.
           _qualifier = qualifier;
        }
        #region Exception Properties
        /// <summary>
        /// Plain accessor over this class's own _qualifier. It is unrelated to the field of the
        /// same name in the sibling qualifier classes.
        /// </summary>
        public string Qualifier
        {
            get { return _qualifier; }
            set { _qualifier = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfPropertyQualifierIgnored

    /// <summary>
    /// The third class with exactly the parameter list of OvfPropertyQualifier, again deriving
    /// directly from OvfProperty. The three qualifier faults differ only in their concrete type, so
    /// handlers tell them apart by type and not by any field.
    /// </summary>
    public class OvfPropertyQualifierIgnored 
      : OvfProperty
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _qualifier;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfPropertyQualifierIgnored(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            int lineNumber,
            string type,
            string value,
            string qualifier
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, type, value)
        {
           // Stores the qualifier as given. No trimming or null check is applied.
           _qualifier = qualifier;
        }
        #region Exception Properties
        /// <summary>
        /// Read/write access to the stored qualifier. Setting it after construction replaces the
        /// constructor value.
        /// </summary>
        public string Qualifier
        {
            get { return _qualifier; }
            set { _qualifier = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfPropertyType

    /// <summary>
    /// Adds no fields. Everything it carries, including lineNumber, type and value, is forwarded to
    /// OvfProperty. What it adds is its type identity, which lets handlers catch or test for it
    /// apart from OvfPropertyValue even though both constructors take identical parameters.
    /// </summary>
    public class OvfPropertyType 
      : OvfProperty
    {

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfPropertyType(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            int lineNumber,
            string type,
            string value
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, type, value)
        {
        }
    }
    #endregion
    #region Type: OvfPropertyValue

    /// <summary>
    /// Constructor is identical to OvfPropertyType and stores nothing of its own. A change to
    /// OvfProperty's constructor signature must be mirrored here, in OvfPropertyType and in the
    /// three qualifier classes above, because all five call that base with the same fifteen
    /// arguments.
    /// </summary>
    public class OvfPropertyValue 
      : OvfProperty
    {

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfPropertyValue(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            int lineNumber,
            string type,
            string value
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, type, value)
        {
        }
    }
    #endregion
    #region Type: OvfToXmlUnsupportedElement

    /// <summary>
    /// Derives from OvfSystemFault, whose constructor, as called here, takes only the twelve shared
    /// values. This class stores the one extra string, name.
    /// </summary>
    public class OvfToXmlUnsupportedElement 
      : OvfSystemFault
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _name;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfToXmlUnsupportedElement(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            string name
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
           // The name is stored verbatim. Null is allowed, and nothing parses or checks it.
           _name = name;
        }
        #region Exception Properties
        /// <summary>
        /// Property declared in this class over _name. Reading it returns the last assigned value:
        /// the constructor argument until a setter call replaces it.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnableToExportDisk

    /// <summary>
    /// Derives from OvfHardwareExport, which receives two values after the shared twelve:
    /// deviceInternal as an untyped object, then vmPath. This class holds only diskName. Because
    /// deviceInternal is typed object, any value, including null or one of an unexpected type,
    /// compiles and is passed on unchecked.
    /// </summary>
    public class OvfUnableToExportDisk 
      : OvfHardwareExport
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _diskName;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnableToExportDisk(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            System.Object deviceInternal,
            string vmPath,
            string diskName
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, deviceInternal, vmPath)
        {
           // Stores the disk name as given; null and empty strings are kept unchanged.
           _diskName = diskName;
        }
        #region Exception Properties
        /// <summary>
        /// Exposes the disk name; writing it leaves the device object and vmPath held by
        /// OvfHardwareExport as they were.
        /// </summary>
        public string DiskName
        {
            get { return _diskName; }
            set { _diskName = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnexpectedElement

    /// <summary>
    /// Adds nothing of its own. It passes lineNumber (as int) and name to OvfElement. Its
    /// constructor matches OvfWrongElement's parameter for parameter, so the two differ only in
    /// concrete type.
    /// </summary>
    public class OvfUnexpectedElement 
      : OvfElement
    {

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnexpectedElement(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            int lineNumber,
            string name
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, name)
        {
        }
    }
    #endregion
    #region Type: OvfUnknownDevice

    /// <summary>
    /// Derives from OvfSystemFault rather than OvfHardwareExport. It therefore keeps the device
    /// object and a VM name in its own fields instead of handing them to a base. It takes vmName
    /// where the OvfHardwareExport subclasses in this file take vmPath, and the two are stored
    /// under different properties.
    /// </summary>
    public class OvfUnknownDevice 
      : OvfSystemFault
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private System.Object _deviceInternal;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _vmName;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnknownDevice(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            System.Object deviceInternal,
            string vmName
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
           // The device is stored by reference. The field points at the same object the caller
           // passed, so later changes the caller makes to that object show through DeviceInternal.
           _deviceInternal = deviceInternal;
           // Stores the VM name unchanged. Null is accepted and nothing checks its format.
           _vmName = vmName;
        }
        #region Exception Properties
        /// <summary>
        /// Typed as object, so callers must cast to the device type they expect. An explicit cast
        /// to the wrong type throws InvalidCastException, while an as-cast yields null.
        /// </summary>
        public System.Object DeviceInternal
        {
            get { return _deviceInternal; }
            set { _deviceInternal = value; }
        }
        /// <summary>
        /// Read/write string property; replacing it does not affect the stored device object.
        /// </summary>
        public string VmName
        {
            get { return _vmName; }
            set { _vmName = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnknownDeviceBacking

    /// <summary>
    /// An OvfHardwareExport subclass. The device object and vmPath go to the base, and only the
    /// backing object is kept here. Example: constructing it with device D, path P and backing B
    /// stores D and P through the base call, then B in _backingInternal.
    /// </summary>
    public class OvfUnknownDeviceBacking 
      : OvfHardwareExport
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private System.Object _backingInternal;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnknownDeviceBacking(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            System.Object deviceInternal,
            string vmPath,
            System.Object backingInternal
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, deviceInternal, vmPath)
        {
           // The backing is held by reference like the device, with no copy made. Null is
           // accepted.
           _backingInternal = backingInternal;
        }
        #region Exception Properties
        /// <summary>
        /// Returns the backing as object, so callers need a cast to use it as a concrete backing
        /// type.
        /// </summary>
        public System.Object BackingInternal
        {
            get { return _backingInternal; }
            set { _backingInternal = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnknownEntity

    /// <summary>
    /// Derives from OvfSystemFault and stores its own line number as a non-nullable int. The
    /// subclasses of OvfUnsupportedPackage and OvfUnsupportedElement in this file instead pass int?
    /// to their bases.
    /// </summary>
    public class OvfUnknownEntity 
      : OvfSystemFault
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private int _lineNumber;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnknownEntity(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            int lineNumber
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
           // Because the field is int, it cannot express "no line" the way an int? can. Zero and
           // negative numbers are stored exactly as given.
           _lineNumber = lineNumber;
        }
        #region Exception Properties
        /// <summary>
        /// Read/write int. A setter call overwrites the stored number, with no range check.
        /// </summary>
        public int LineNumber
        {
            get { return _lineNumber; }
            set { _lineNumber = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnsupportedAttribute

    /// <summary>
    /// Derives from OvfUnsupportedPackage and passes lineNumber as int?, so null is a valid
    /// argument and reaches the base unchanged. It stores the element and attribute names itself.
    /// It is also the base of OvfUnsupportedAttributeValue below, whose constructor feeds these two
    /// fields.
    /// </summary>
    public class OvfUnsupportedAttribute 
      : OvfUnsupportedPackage
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _elementName;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _attributeName;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnsupportedAttribute(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            System.Nullable
                <int> lineNumber,
            string elementName,
            string attributeName
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber)
        {
           // Stores the element name. It comes before the attribute name, matching parameter
           // order; both are strings, so callers that swap them still compile.
           _elementName = elementName;
           // Stores the attribute name as given, with no check against the element name.
           _attributeName = attributeName;
        }
        #region Exception Properties
        /// <summary>
        /// Exposes the element name. Subclasses inherit this property rather than declaring their
        /// own.
        /// </summary>
        public string ElementName
        {
            get { return _elementName; }
            set { _elementName = value; }
        }
        /// <summary>
        /// Exposes the attribute name; setting it leaves the element name and line number
        /// unchanged.
        /// </summary>
        public string AttributeName
        {
            get { return _attributeName; }
            set { _attributeName = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnsupportedAttributeValue

    /// <summary>
    /// Extends OvfUnsupportedAttribute with one more string. Tracing a call with line null, element
    /// "E", attribute "A" and value "V": the base call stores null in OvfUnsupportedPackage and "E"
    /// and "A" in OvfUnsupportedAttribute's fields, then this constructor stores "V". ElementName
    /// and AttributeName are therefore inherited properties, not fields of this class.
    /// </summary>
    public class OvfUnsupportedAttributeValue 
      : OvfUnsupportedAttribute
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _value;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnsupportedAttributeValue(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            System.Nullable
                <int> lineNumber,
            string elementName,
            string attributeName,
            string value
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, elementName, attributeName)
        {
           // In the constructor, value is the parameter of that name. In the Value setter below,
           // the same word is the implicit setter argument. Renaming the constructor parameter
           // means updating this line to match.
           _value = value;
        }
        #region Exception Properties
        /// <summary>
        /// Property over this class's own _value. It is separate from any value held by OvfProperty
        /// subclasses, which are a different branch.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnsupportedDeviceBackingInfo

    /// <summary>
    /// Derives from OvfSystemFault and stores four strings of its own: element name, instance id,
    /// device name and backing name. All four are strings passed by position, so a call site that
    /// swaps any two still compiles and files them under the wrong properties.
    /// </summary>
    public class OvfUnsupportedDeviceBackingInfo 
      : OvfSystemFault
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _elementName;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _instanceId;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _deviceName;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _backingName;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnsupportedDeviceBackingInfo(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            string elementName,
            string instanceId,
            string deviceName,
            string backingName
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
           // Stores the element name as given, with no null or empty check.
           _elementName = elementName;
           // Stores the instance id as a string, exactly as passed. No numeric parsing is done.
           _instanceId = instanceId;
           // Stores the device name unchanged.
           _deviceName = deviceName;
           // Stores the backing name unchanged. The four assignments are independent, so their
           // order has no effect.
           _backingName = backingName;
        }
        #region Exception Properties
        /// <summary>
        /// Read/write access to the element name.
        /// </summary>
        public string ElementName
        {
            get { return _elementName; }
            set { _elementName = value; }
        }
        /// <summary>
        /// Read/write access to the instance id, kept as a string.
        /// </summary>
        public string InstanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }
        /// <summary>
        /// Read/write access to the device name.
        /// </summary>
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }
        /// <summary>
        /// Read/write access to the backing name. None of the four setters affects the others.
        /// </summary>
        public string BackingName
        {
            get { return _backingName; }
            set { _backingName = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnsupportedDeviceBackingOption

    /// <summary>
    /// Has the same four string fields and the same constructor shape as
    /// OvfUnsupportedDeviceBackingInfo, but it is a separate OvfSystemFault subclass. Handlers
    /// distinguish the two only by concrete type, and a change to one class does not carry over to
    /// the other.
    /// </summary>
    public class OvfUnsupportedDeviceBackingOption 
      : OvfSystemFault
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _elementName;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _instanceId;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _deviceName;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _backingName;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnsupportedDeviceBackingOption(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            string elementName,
            string instanceId,
            string deviceName,
            string backingName
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
           // Stores the element name as given.
           _elementName = elementName;
           // Stores the instance id string unchanged.
           _instanceId = instanceId;
           // Stores the device name unchanged.
           _deviceName = deviceName;
           // Stores the backing name unchanged.
           _backingName = backingName;
        }
        #region Exception Properties
        /// <summary>
        /// Read/write element name.
        /// </summary>
        public string ElementName
        {
            get { return _elementName; }
            set { _elementName = value; }
        }
        /// <summary>
        /// Read/write instance id.
        /// </summary>
        public string InstanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }
        /// <summary>
        /// Read/write device name.
        /// </summary>
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }
        /// <summary>
        /// Read/write backing name; assigning it leaves the other three fields as they were.
        /// </summary>
        public string BackingName
        {
            get { return _backingName; }
            set { _backingName = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnsupportedDeviceExport

    /// <summary>
    /// Adds no fields. It forwards the untyped device object and vmPath to OvfHardwareExport, so it
    /// shares its stored data with OvfUnableToExportDisk and OvfUnknownDeviceBacking but carries
    /// nothing beyond them.
    /// </summary>
    public class OvfUnsupportedDeviceExport 
      : OvfHardwareExport
    {

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnsupportedDeviceExport(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            System.Object deviceInternal,
            string vmPath
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, deviceInternal, vmPath)
        {
        }
    }
    #endregion
    #region Type: OvfUnsupportedDiskProvisioning

    /// <summary>
    /// Derives from OvfImport and stores two strings: the disk provisioning value and the supported
    /// one. Both are kept exactly as passed. Nothing here compares them, splits the supported value
    /// into parts or checks that either is non-null.
    /// </summary>
    public class OvfUnsupportedDiskProvisioning 
      : OvfImport
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _diskProvisioning;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _supportedDiskProvisioning;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnsupportedDiskProvisioning(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            string diskProvisioning,
            string supportedDiskProvisioning
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
           // Stores the disk provisioning value. It must be passed before the supported one; both
           // are strings, so swapping them at a call site would compile.
           _diskProvisioning = diskProvisioning;
           // Stores the supported provisioning string as one value, with no parsing.
           _supportedDiskProvisioning = supportedDiskProvisioning;
        }
        #region Exception Properties
        /// <summary>
        /// Read/write disk provisioning string.
        /// </summary>
        public string DiskProvisioning
        {
            get { return _diskProvisioning; }
            set { _diskProvisioning = value; }
        }
        /// <summary>
        /// Read/write supported provisioning string; setting it does not change DiskProvisioning.
        /// </summary>
        public string SupportedDiskProvisioning
        {
            get { return _supportedDiskProvisioning; }
            set { _supportedDiskProvisioning = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnsupportedElementValue

    /// <summary>
    /// Derives from OvfUnsupportedElement, passing lineNumber as int? and the element name to that
    /// base. Only the value is kept here. Example: a line of 12, name "N" and value "X" put 12 and
    /// "N" into the base and "X" into _value.
    /// </summary>
    public class OvfUnsupportedElementValue 
      : OvfUnsupportedElement
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _value;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnsupportedElementValue(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            System.Nullable
                <int> lineNumber,
            string name,
            string value
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, name)
        {
           // In the constructor, value names the parameter; in the setter below it is the implicit
           // argument. Both paths write the same field.
           _value = value;
        }
        #region Exception Properties
        /// <summary>
        /// Read/write value held by this class alone; the element name lives in the base.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnsupportedSection

    /// <summary>
    /// Another OvfUnsupportedElement subclass with the same base call as
    /// OvfUnsupportedElementValue. It keeps an info string instead of a value. Line number and name
    /// travel to the base, so this class's own state is just _info.
    /// </summary>
    public class OvfUnsupportedSection 
      : OvfUnsupportedElement
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _info;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnsupportedSection(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            System.Nullable
                <int> lineNumber,
            string name,
            string info
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, name)
        {
           // Stores the info text as given; null and empty are accepted.
           _info = info;
        }
        #region Exception Properties
        /// <summary>
        /// Read/write info string.
        /// </summary>
        public string Info
        {
            get { return _info; }
            set { _info = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnsupportedSubType

    /// <summary>
    /// Derives from OvfUnsupportedPackage with a nullable line number and holds four values itself:
    /// element name, instance id, an int device type and a device subtype string. The device type
    /// is the only non-string extra. It is stored as a plain int with no range check, so any
    /// integer, including zero or a negative, is accepted.
    /// </summary>
    public class OvfUnsupportedSubType 
      : OvfUnsupportedPackage
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _elementName;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _instanceId;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private int _deviceType;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _deviceSubType;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnsupportedSubType(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            System.Nullable
                <int> lineNumber,
            string elementName,
            string instanceId,
            int deviceType,
            string deviceSubType
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber)
        {
           // Stores the element name as given.
           _elementName = elementName;
           // Stores the instance id as a string.
           _instanceId = instanceId;
           // Stores the device type integer without validation or mapping.
           _deviceType = deviceType;
           // Stores the subtype string unchanged. Nothing checks it against the device type.
           _deviceSubType = deviceSubType;
        }
        #region Exception Properties
        /// <summary>
        /// Read/write element name.
        /// </summary>
        public string ElementName
        {
            get { return _elementName; }
            set { _elementName = value; }
        }
        /// <summary>
        /// Read/write instance id.
        /// </summary>
        public string InstanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }
        /// <summary>
        /// Read/write int device type; any int is accepted.
        /// </summary>
        public int DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }
        /// <summary>
        /// Read/write subtype string; changing it leaves DeviceType as it was.
        /// </summary>
        public string DeviceSubType
        {
            get { return _deviceSubType; }
            set { _deviceSubType = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfUnsupportedType

    /// <summary>
    /// Derives from OvfUnsupportedPackage with a nullable line number. It stores a name, an
    /// instance id and an int device type in its own fields. Unlike OvfUnsupportedSubType, it has
    /// no subtype and calls its first string name, not elementName.
    /// </summary>
    public class OvfUnsupportedType 
      : OvfUnsupportedPackage
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _name;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _instanceId;
        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private int _deviceType;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfUnsupportedType(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            System.Nullable
                <int> lineNumber,
            string name,
            string instanceId,
            int deviceType
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber)
        {
           // Stores the name in this class's own field; it is not passed to the base.
           _name = name;
           // Stores the instance id string unchanged.
           _instanceId = instanceId;
           // Stores the device type with no range check.
           _deviceType = deviceType;
        }
        #region Exception Properties
        /// <summary>
        /// Read/write name property declared on this class.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Read/write instance id.
        /// </summary>
        public string InstanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }
        /// <summary>
        /// Read/write int device type.
        /// </summary>
        public int DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfWrongElement

    /// <summary>
    /// Adds nothing. Its constructor is the same as OvfUnexpectedElement's and passes lineNumber as
    /// int and name to OvfElement. Handlers tell the two apart only by type.
    /// </summary>
    public class OvfWrongElement 
      : OvfElement
    {

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfWrongElement(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            int lineNumber,
            string name
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber, name)
        {
        }
    }
    #endregion
    #region Type: OvfWrongNamespace

    /// <summary>
    /// Derives from OvfInvalidPackage, passing the line number as int. It keeps the namespace name
    /// itself. A caller must always supply some int line number here.
    /// </summary>
    public class OvfWrongNamespace 
      : OvfInvalidPackage
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _namespaceName;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfWrongNamespace(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            int lineNumber,
            string namespaceName
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber)
        {
           // Stores the namespace name as given, with no parsing or comparison.
           _namespaceName = namespaceName;
        }
        #region Exception Properties
        /// <summary>
        /// Read/write namespace name; assigning it leaves the line number in the base unchanged.
        /// </summary>
        public string NamespaceName
        {
            get { return _namespaceName; }
            set { _namespaceName = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: OvfXmlFormat

    /// <summary>
    /// The second OvfInvalidPackage subclass in this file. It uses the same int line number base
    /// call as OvfWrongNamespace and stores a free-text description instead of a namespace name.
    /// </summary>
    public class OvfXmlFormat 
      : OvfInvalidPackage
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _description;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public OvfXmlFormat(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            int lineNumber,
            string description
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage, lineNumber)
        {
           // Stores the description verbatim; it is separate from the message passed to the base.
           _description = description;
        }
        #region Exception Properties
        /// <summary>
        /// Read/write description; it does not change the base message.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        #endregion //Properties
    }
    #endregion
    #region Type: PatchNotApplicable

    /// <summary>
    /// The only class here outside the OVF hierarchy. It derives from VimFault, forwards just the
    /// twelve shared values and stores a patch identifier string.
    /// </summary>
    public class PatchNotApplicable 
      : VimFault
    {

        /// <summary>
        /// used internally for set/get operations
        /// </summary>
        private string _patchID;

        /// <summary>
        /// Constructor, for building linked exceptions
        /// </summary>
        public PatchNotApplicable(
            string errorId,
            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            string message,
            Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            System.Object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List
                <System.Object> dynamicPropertyInternal,
            Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            System.Collections.Generic.List
                <Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            string patchID
        )
            : base(errorId, errorCategory, message, severity, 
               targetObject, innerException, recommendedAction, connectionId, 
               dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
           // Stores the patch identifier exactly as passed. Null is accepted and nothing checks
           // the format.
           _patchID = patchID;
        }
        #region Exception Properties
        /// <summary>
        /// Read/write patch identifier. A setter call overwrites the constructor value.
        /// </summary>
        public string PatchID
        {
            get { return _patchID; }
            set { _patchID = value; }
        }
        #endregion //Properties
    }
    #endregion
}
