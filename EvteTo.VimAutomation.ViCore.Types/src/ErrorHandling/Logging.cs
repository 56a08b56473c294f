/*
 * Defines a family of exception types for faults reported through the automation layer, covering
 * vApp properties, bad requests and types, resource pools, snapshots, iSCSI network binding, large
 * raw device mappings, legacy network interfaces and licensing. Every constructor takes the same
 * leading twelve values (error id, category, message, severity, target object, inner exception,
 * recommended action, connection id, dynamic type, dynamic properties, fault cause and localizable
 * messages) and hands them to its base constructor unchanged and in the same order. Some classes
 * add one to three trailing arguments, store them in private fields and expose them as read-write
 * properties with no checks. Several types derive from others declared here, so one catch clause
 * can cover a whole group.
 */
using System;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Forwards the five trailing strings id, category, label, type and value to its base
    /// constructor and keeps no state of its own. Because all five share the type String, swapping
    /// two of them here would still compile but would file each value under the wrong name.
    /// </summary>
    public class InvalidPropertyType : VAppPropertyFault
    {
        /// <summary>
        /// The argument list ends with the five property strings and must match the base
        /// constructor's order exactly.
        /// </summary>
        public InvalidPropertyType(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String id, String category, String label, String type, String value): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, id, category, label, type, value)
        {

        }
    }

    /// <summary>
    /// Same shape and argument list as InvalidPropertyType; only the type differs, so a handler can
    /// tell a rejected value from a rejected type by catching one class or the other.
    /// </summary>
    public class InvalidPropertyValue : VAppPropertyFault
    {
        /// <summary>
        /// Passes the same seventeen arguments as the InvalidPropertyType constructor, in the same
        /// order, so both classes change together if their shared base constructor changes.
        /// </summary>
        public InvalidPropertyValue(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String id, String category, String label, String type, String value): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, id, category, label, type, value)
        {

        }
    }

    /// <summary>
    /// Adds nothing to RuntimeFault beyond its own type. InvalidType below derives from it, so a
    /// catch clause for InvalidRequest also receives InvalidType instances.
    /// </summary>
    public class InvalidRequest : RuntimeFault
    {
        /// <summary>
        /// Takes only the twelve common arguments, which is the shortest constructor form used in
        /// this file.
        /// </summary>
        public InvalidRequest(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {

        }
    }

    /// <summary>
    /// Carries no extra data; it is distinguished from its base only by type, so handlers that
    /// catch InsufficientResourcesFault will also receive it.
    /// </summary>
    public class InvalidResourcePoolStructureFault : InsufficientResourcesFault
    {
        /// <summary>
        /// Plain pass-through of the twelve common arguments to the base constructor.
        /// </summary>
        public InvalidResourcePoolStructureFault(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {

        }
    }

    /// <summary>
    /// A subtype of InvalidFormat with no added fields, letting callers single out snapshot format
    /// errors while still matching InvalidFormat handlers.
    /// </summary>
    public class InvalidSnapshotFormat : InvalidFormat
    {
        /// <summary>
        /// Forwards the twelve common arguments unchanged; nothing else is stored.
        /// </summary>
        public InvalidSnapshotFormat(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {

        }
    }

    /// <summary>
    /// Extends InvalidRequest with a single argument string, so it is caught by both InvalidType
    /// and InvalidRequest handlers.
    /// </summary>
    public class InvalidType : InvalidRequest
    {
        /// <summary>
        /// Holds whatever string the constructor or setter last received, including null or empty;
        /// nothing validates it.
        /// </summary>
        private String _argument;
        /// <summary>
        /// The trailing argument goes to this class, not to the base, so the base constructor never
        /// sees it.
        /// </summary>
        public InvalidType(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String argument): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Runs only after the base constructor has returned, because C# executes the base
            // initializer before the body.
            _argument = argument;
        }

/// <summary>
/// Read-write, so code that catches the exception can overwrite the stored argument before
/// rethrowing it.
/// </summary>
public String Argument
        {
            get
            {
                return _argument;
            }
            set
            {
                // Replaces the value with no null or format check.
                _argument = value;
            }
        }



    }

    /// <summary>
    /// Extends NotEnoughLicenses with a list of host strings; a handler can catch it through either
    /// type.
    /// </summary>
    public class InventoryHasStandardAloneHosts : NotEnoughLicenses
    {
        /// <summary>
        /// Keeps the caller's list object itself, not a copy, so later changes the caller makes to
        /// that list show up here.
        /// </summary>
        private System.Collections.Generic.List<string> _hosts;
        /// <summary>
        /// The hosts list is the only trailing argument; passing null leaves Hosts null until a
        /// setter call changes it.
        /// </summary>
        public InventoryHasStandardAloneHosts(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, System.Collections.Generic.List<string> hosts): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Assigns the reference, so an empty list and a null list stay distinct, and duplicate
            // entries are kept as given.
            _hosts = hosts;
        }

/// <summary>
/// The getter returns the stored list object, so callers can add or remove hosts in place without
/// going through the setter.
/// </summary>
public System.Collections.Generic.List<string> Hosts
        {
            get
            {
                return _hosts;
            }
            set
            {
                // Swaps in a new list reference; the previous list is no longer held by this
                // instance.
                _hosts = value;
            }
        }



    }

    /// <summary>
    /// A CustomizationFault subtype with no extra data, told apart from its base only by type.
    /// </summary>
    public class IpHostnameGeneratorError : CustomizationFault
    {
        /// <summary>
        /// Forwards the twelve common arguments and stores nothing.
        /// </summary>
        public IpHostnameGeneratorError(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {

        }
    }

    /// <summary>
    /// Common parent of all eleven iSCSI fault classes in this file, and it adds no fields itself.
    /// Catching IscsiFault therefore catches every one of them, but the device names they carry are
    /// declared separately in each subclass.
    /// </summary>
    public class IscsiFault : VimFault
    {
        /// <summary>
        /// Plain pass-through constructor; each iSCSI subclass calls it with the same twelve
        /// arguments.
        /// </summary>
        public IscsiFault(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {

        }
    }

    /// <summary>
    /// Adds a vnic device name to IscsiFault. Ten subclasses each declare their own VnicDevice
    /// property, so code holding only an IscsiFault reference must cast to the concrete type to
    /// read it.
    /// </summary>
    public class IscsiFaultInvalidVnic : IscsiFault
    {
        /// <summary>
        /// Stores the device name exactly as given; empty or null values are accepted.
        /// </summary>
        private String _vnicDevice;
        /// <summary>
        /// The device name is the single trailing argument and never reaches the base constructor.
        /// </summary>
        public IscsiFaultInvalidVnic(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String vnicDevice): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Set after the base constructor has finished, since the constructor body runs last.
            _vnicDevice = vnicDevice;
        }

/// <summary>
/// Read-write with no validation; a handler may rename the device on the instance before
/// rethrowing.
/// </summary>
public String VnicDevice
        {
            get
            {
                return _vnicDevice;
            }
            set
            {
                _vnicDevice = value;
            }
        }



    }

    /// <summary>
    /// The only iSCSI fault in this file that names a physical device instead of a vnic, so its
    /// property is PnicDevice rather than VnicDevice.
    /// </summary>
    public class IscsiFaultPnicInUse : IscsiFault
    {
        /// <summary>
        /// Holds the physical device name passed at construction or through the setter, unchecked.
        /// </summary>
        private String _pnicDevice;
        /// <summary>
        /// Takes pnicDevice as the sole extra argument after the twelve common ones.
        /// </summary>
        public IscsiFaultPnicInUse(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String pnicDevice): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Assigns the name only after the base constructor has stored the common data.
            _pnicDevice = pnicDevice;
        }

/// <summary>
/// No other member reads this value; it is kept solely for callers that inspect the fault.
/// </summary>
public String PnicDevice
        {
            get
            {
                return _pnicDevice;
            }
            set
            {
                _pnicDevice = value;
            }
        }



    }

    /// <summary>
    /// Carries a vnic device name with the same layout as IscsiFaultInvalidVnic; the two differ
    /// only by type.
    /// </summary>
    public class IscsiFaultVnicAlreadyBound : IscsiFault
    {
        /// <summary>
        /// A separate field from the identically named ones in sibling classes; the classes share
        /// no storage.
        /// </summary>
        private String _vnicDevice;
        /// <summary>
        /// Same argument order as the other vnic faults, with vnicDevice last.
        /// </summary>
        public IscsiFaultVnicAlreadyBound(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String vnicDevice): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Plain assignment; no normalization is applied to the name.
            _vnicDevice = vnicDevice;
        }

/// <summary>
/// Declared here rather than on IscsiFault, so it is reachable only through this concrete type.
/// </summary>
public String VnicDevice
        {
            get
            {
                return _vnicDevice;
            }
            set
            {
                _vnicDevice = value;
            }
        }



    }

    /// <summary>
    /// Another vnic-carrying iSCSI fault; a handler tells it apart from the others only by its
    /// type.
    /// </summary>
    public class IscsiFaultVnicHasActivePaths : IscsiFault
    {
        /// <summary>
        /// Holds the vnic device name given at construction; null is allowed.
        /// </summary>
        private String _vnicDevice;
        /// <summary>
        /// Identical signature to the other vnic fault constructors apart from the class name.
        /// </summary>
        public IscsiFaultVnicHasActivePaths(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String vnicDevice): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Assigned once here; afterwards only the setter changes it.
            _vnicDevice = vnicDevice;
        }

/// <summary>
/// Plain read-write accessor over the private field.
/// </summary>
public String VnicDevice
        {
            get
            {
                return _vnicDevice;
            }
            set
            {
                _vnicDevice = value;
            }
        }



    }

    /// <summary>
    /// Same single-field layout as the other vnic faults; only the type carries the distinction.
    /// </summary>
    public class IscsiFaultVnicHasMultipleUplinks : IscsiFault
    {
        /// <summary>
        /// Per-class storage for the device name, unrelated to the same-named fields of sibling
        /// classes.
        /// </summary>
        private String _vnicDevice;
        /// <summary>
        /// Forwards twelve arguments to IscsiFault and keeps the thirteenth.
        /// </summary>
        public IscsiFaultVnicHasMultipleUplinks(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String vnicDevice): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Stores the trailing argument without checking it.
            _vnicDevice = vnicDevice;
        }

/// <summary>
/// No logic beyond get and set, so reads return exactly what was last written.
/// </summary>
public String VnicDevice
        {
            get
            {
                return _vnicDevice;
            }
            set
            {
                _vnicDevice = value;
            }
        }



    }

    /// <summary>
    /// Has the same structure as IscsiFaultVnicHasMultipleUplinks; both are kept as separate types
    /// so handlers can react to each case separately.
    /// </summary>
    public class IscsiFaultVnicHasNoUplinks : IscsiFault
    {
        /// <summary>
        /// The vnic device name, unchecked and possibly null.
        /// </summary>
        private String _vnicDevice;
        /// <summary>
        /// vnicDevice is the last parameter; its position must stay after faultMessage to match the
        /// callers.
        /// </summary>
        public IscsiFaultVnicHasNoUplinks(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String vnicDevice): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Assignment happens after the base constructor, as in every class here.
            _vnicDevice = vnicDevice;
        }

/// <summary>
/// Exposes the stored name without copying or transforming it.
/// </summary>
public String VnicDevice
        {
            get
            {
                return _vnicDevice;
            }
            set
            {
                _vnicDevice = value;
            }
        }



    }

    /// <summary>
    /// One more single-field vnic fault, distinct from its siblings only by type.
    /// </summary>
    public class IscsiFaultVnicHasWrongUplink : IscsiFault
    {
        /// <summary>
        /// Private backing store for VnicDevice, written by the constructor and the setter.
        /// </summary>
        private String _vnicDevice;
        /// <summary>
        /// Forwards the common arguments unchanged and keeps only vnicDevice.
        /// </summary>
        public IscsiFaultVnicHasWrongUplink(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String vnicDevice): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // No null or empty check is made before storing.
            _vnicDevice = vnicDevice;
        }

/// <summary>
/// Read-write, like every added property in this file.
/// </summary>
public String VnicDevice
        {
            get
            {
                return _vnicDevice;
            }
            set
            {
                _vnicDevice = value;
            }
        }



    }

    /// <summary>
    /// Holds a vnic device name; catching IscsiFault also catches it.
    /// </summary>
    public class IscsiFaultVnicInUse : IscsiFault
    {
        /// <summary>
        /// Stores the device name as passed in.
        /// </summary>
        private String _vnicDevice;
        /// <summary>
        /// Constructor signature matches the other vnic faults exactly, apart from the type name.
        /// </summary>
        public IscsiFaultVnicInUse(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String vnicDevice): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Runs after the base constructor has taken the twelve common values.
            _vnicDevice = vnicDevice;
        }

/// <summary>
/// Returns and replaces the field directly with no side effects.
/// </summary>
public String VnicDevice
        {
            get
            {
                return _vnicDevice;
            }
            set
            {
                _vnicDevice = value;
            }
        }



    }

    /// <summary>
    /// Another vnic-carrying iSCSI fault with no behavior of its own beyond storing the name.
    /// </summary>
    public class IscsiFaultVnicIsLastPath : IscsiFault
    {
        /// <summary>
        /// The device name field, separate for this class.
        /// </summary>
        private String _vnicDevice;
        /// <summary>
        /// Passes the leading twelve arguments to IscsiFault and keeps vnicDevice.
        /// </summary>
        public IscsiFaultVnicIsLastPath(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String vnicDevice): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Simple assignment; an empty string is kept as empty, not turned into null.
            _vnicDevice = vnicDevice;
        }

/// <summary>
/// Plain accessor pair over the field.
/// </summary>
public String VnicDevice
        {
            get
            {
                return _vnicDevice;
            }
            set
            {
                _vnicDevice = value;
            }
        }



    }

    /// <summary>
    /// Vnic-carrying iSCSI fault; shares layout with its siblings but no code.
    /// </summary>
    public class IscsiFaultVnicNotBound : IscsiFault
    {
        /// <summary>
        /// Holds the vnic device name, set at construction.
        /// </summary>
        private String _vnicDevice;
        /// <summary>
        /// Uses the same argument order as all the vnic faults above.
        /// </summary>
        public IscsiFaultVnicNotBound(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String vnicDevice): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Stored without validation.
            _vnicDevice = vnicDevice;
        }

/// <summary>
/// Read-write; changing it affects only this instance.
/// </summary>
public String VnicDevice
        {
            get
            {
                return _vnicDevice;
            }
            set
            {
                _vnicDevice = value;
            }
        }



    }

    /// <summary>
    /// Last of the iSCSI subclasses here; like the others it carries just the vnic device name.
    /// </summary>
    public class IscsiFaultVnicNotFound : IscsiFault
    {
        /// <summary>
        /// Stores the vnic name that the fault refers to, exactly as supplied.
        /// </summary>
        private String _vnicDevice;
        /// <summary>
        /// Forwards the twelve common arguments and keeps the trailing device name.
        /// </summary>
        public IscsiFaultVnicNotFound(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String vnicDevice): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Assigned after the base constructor, as in the other classes.
            _vnicDevice = vnicDevice;
        }

/// <summary>
/// Exposes the stored value directly; null comes back as null.
/// </summary>
public String VnicDevice
        {
            get
            {
                return _vnicDevice;
            }
            set
            {
                _vnicDevice = value;
            }
        }



    }

    /// <summary>
    /// A MigrationFault subtype that records one device string.
    /// </summary>
    public class LargeRDMConversionNotSupported : MigrationFault
    {
        /// <summary>
        /// Holds the device string passed in; nothing checks its format.
        /// </summary>
        private String _device;
        /// <summary>
        /// device is the single trailing argument; it is not passed to the base.
        /// </summary>
        public LargeRDMConversionNotSupported(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String device): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Stored after the base constructor has run.
            _device = device;
        }

/// <summary>
/// Read-write accessor with no validation or side effects.
/// </summary>
public String Device
        {
            get
            {
                return _device;
            }
            set
            {
                _device = value;
            }
        }



    }

    /// <summary>
    /// Carries three strings: a device, a datastore and a datastore name, all set from trailing
    /// constructor arguments.
    /// </summary>
    public class LargeRDMNotSupportedOnDatastore : VmConfigFault
    {
        /// <summary>
        /// The device string, independent of the two datastore fields.
        /// </summary>
        private String _device;
        /// <summary>
        /// Kept separately from _datastoreName; the constructor takes datastore first and
        /// datastoreName second.
        /// </summary>
        private String _datastore;
        /// <summary>
        /// Holds the third trailing argument; since all three share the type String, their
        /// positions must not be swapped by callers.
        /// </summary>
        private String _datastoreName;
        /// <summary>
        /// Takes device, datastore and datastoreName in that order after the twelve common values;
        /// a caller passing them in another order would still compile.
        /// </summary>
        public LargeRDMNotSupportedOnDatastore(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String device, String datastore, String datastoreName): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Each of the three assignments takes its value from the matching parameter; none is
            // derived from another.
            _device = device;
            _datastore = datastore;
            _datastoreName = datastoreName;
        }

/// <summary>
/// Getter and setter over _device only.
/// </summary>
public String Device
        {
            get
            {
                return _device;
            }
            set
            {
                _device = value;
            }
        }


/// <summary>
/// Reads and writes _datastore; setting it leaves DatastoreName untouched, so the two can drift
/// apart.
/// </summary>
public String Datastore
        {
            get
            {
                return _datastore;
            }
            set
            {
                _datastore = value;
            }
        }


/// <summary>
/// Reads and writes _datastoreName independently of Datastore.
/// </summary>
public String DatastoreName
        {
            get
            {
                return _datastoreName;
            }
            set
            {
                _datastoreName = value;
            }
        }



    }

    /// <summary>
    /// Forwards device, backing and connected to its base constructor instead of storing them, so
    /// their properties, if any, come from the base class.
    /// </summary>
    public class LegacyNetworkInterfaceInUse : CannotAccessNetwork
    {
        /// <summary>
        /// The three trailing arguments are passed on in the same order they arrive; connected is a
        /// non-nullable Boolean and must always be supplied.
        /// </summary>
        public LegacyNetworkInterfaceInUse(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String device, String backing, Boolean connected): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, device, backing, connected)
        {

        }
    }

    /// <summary>
    /// A RuntimeFault subtype that records a reason string.
    /// </summary>
    public class LicenseAssignmentFailed : RuntimeFault
    {
        /// <summary>
        /// Holds the reason text given at construction, possibly null or empty.
        /// </summary>
        private String _reason;
        /// <summary>
        /// Takes reason as the sole extra argument after the twelve common ones.
        /// </summary>
        public LicenseAssignmentFailed(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String reason): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Stored without checking; the base never receives it.
            _reason = reason;
        }

/// <summary>
/// Read-write, so a handler can replace the reason on the same instance.
/// </summary>
public String Reason
        {
            get
            {
                return _reason;
            }
            set
            {
                _reason = value;
            }
        }



    }

    /// <summary>
    /// Extends NotEnoughLicenses with an edition, an entity id and a list of feature entries.
    /// </summary>
    public class LicenseDowngradeDisallowed : NotEnoughLicenses
    {
        /// <summary>
        /// Edition string as given; not validated.
        /// </summary>
        private String _edition;
        /// <summary>
        /// Entity id string, separate from the same-named field in LicenseEntityNotFound.
        /// </summary>
        private String _entityId;
        /// <summary>
        /// A list of key/value pairs, not a dictionary, so it keeps insertion order and allows
        /// repeated keys. Values are typed object and may be null. Only the reference is stored.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string,object>> _features;
        /// <summary>
        /// The three trailing arguments are edition, entityId and features, in that order; the two
        /// strings can be swapped without a compile error.
        /// </summary>
        public LicenseDowngradeDisallowed(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String edition, String entityId, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string,object>> features): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Each field takes its matching parameter; the features list is stored by reference,
            // not copied.
            _edition = edition;
            _entityId = entityId;
            _features = features;
        }

/// <summary>
/// Plain accessor over _edition.
/// </summary>
public String Edition
        {
            get
            {
                return _edition;
            }
            set
            {
                _edition = value;
            }
        }


/// <summary>
/// Plain accessor over _entityId.
/// </summary>
public String EntityId
        {
            get
            {
                return _entityId;
            }
            set
            {
                _entityId = value;
            }
        }


/// <summary>
/// Returns the same list object held by the field, so callers can change feature entries in place.
/// </summary>
public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string,object>> Features
        {
            get
            {
                return _features;
            }
            set
            {
                _features = value;
            }
        }



    }

    /// <summary>
    /// A VimFault subtype that names a license entity by id string.
    /// </summary>
    public class LicenseEntityNotFound : VimFault
    {
        /// <summary>
        /// Holds the entity id exactly as passed.
        /// </summary>
        private String _entityId;
        /// <summary>
        /// entityId is the only trailing argument.
        /// </summary>
        public LicenseEntityNotFound(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String entityId): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Assigned after the base constructor returns.
            _entityId = entityId;
        }

/// <summary>
/// Read-write accessor with no checks.
/// </summary>
public String EntityId
        {
            get
            {
                return _entityId;
            }
            set
            {
                _entityId = value;
            }
        }



    }

    /// <summary>
    /// A NotEnoughLicenses subtype that records a license key string.
    /// </summary>
    public class LicenseExpired : NotEnoughLicenses
    {
        /// <summary>
        /// Holds the key string given at construction.
        /// </summary>
        private String _licenseKey;
        /// <summary>
        /// licenseKey is the sole trailing argument and never reaches the base constructor.
        /// </summary>
        public LicenseExpired(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, String licenseKey): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Stored as given, with no trimming or format check.
            _licenseKey = licenseKey;
        }

/// <summary>
/// Read-write accessor; the key returned is exactly what was last set.
/// </summary>
public String LicenseKey
        {
            get
            {
                return _licenseKey;
            }
            set
            {
                _licenseKey = value;
            }
        }



    }

    /// <summary>
    /// Carries no data beyond NotEnoughLicenses; only its type marks the case.
    /// </summary>
    public class LicenseKeyEntityMismatch : NotEnoughLicenses
    {
        /// <summary>
        /// Forwards the twelve common arguments and stores nothing.
        /// </summary>
        public LicenseKeyEntityMismatch(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {

        }
    }

    /// <summary>
    /// Another NotEnoughLicenses subtype distinguished only by type; catching NotEnoughLicenses
    /// also catches it and the other four license subtypes that derive from it here.
    /// </summary>
    public class LicenseRestricted : NotEnoughLicenses
    {
        /// <summary>
        /// Plain pass-through of the twelve common arguments.
        /// </summary>
        public LicenseRestricted(String errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, String message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, Object targetObject, Exception innerException ,String recommendedAction, String connectionId, String dynamicType, System.Collections.Generic.List<System.Object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage): base(errorId, errorCategory, message, severity, targetObject, innerException ,recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {

        }
    }
}
