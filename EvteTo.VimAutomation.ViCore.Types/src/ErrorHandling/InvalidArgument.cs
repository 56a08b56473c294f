/*
 * Defines a family of fault types for argument, file, licensing, migration, resource-shortage,
 * host-configuration, login and device errors. Every constructor takes the same twelve common
 * fault values in the same order and hands them unchanged up the base chain. Each class then
 * stores only its own extra values in private fields, exposed through read-write properties. C#
 * runs the base constructor before the derived body, so base data is set before a subclass assigns
 * its own fields. Nothing in these constructors or setters validates, converts or compares values;
 * any rule between fields is left to the code that reads them.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;
    using System.Collections.Generic;
    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    /// <summary>
    /// Base for faults that name one offending property. The common fault data is passed unchanged
    /// to RuntimeFault, and only invalidProperty is kept here.
    /// </summary>
    public class InvalidArgument : RuntimeFault
    {
        /// <summary>
        /// Backing store for InvalidProperty. It is written by the constructor and afterwards only
        /// through the property setter. It holds null when a caller leaves out invalidProperty,
        /// because that parameter defaults to null.
        /// </summary>
        private string _invalidProperty;

        /// <summary>
        /// invalidProperty is stored as given. Null and empty values are accepted without any
        /// check.
        /// </summary>
        public InvalidArgument
        (
            string errorId,
            VimException.ErrorCategory errorCategory = VimException.ErrorCategory.InvalidArgument,
            string message = null,
            VimException.VimExceptionSeverity severity = VimException.VimExceptionSeverity.Error,
            object targetObject = null,
            Exception innerException = null,
            string recommendedAction = null,
            string connectionId = null,
            System.String dynamicType = null,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal = null,
            VimException.MethodFault faultCause = null,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage = null,
            System.String invalidProperty = null
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
            // This runs after RuntimeFault has taken the twelve common values, because the base
            // initializer executes first. For example, new InvalidArgument("id") leaves
            // errorCategory at InvalidArgument and severity at Error, and stores null here.
            _invalidProperty = invalidProperty;
        }

        /// <summary>
        /// The setter lets callers change the value after the fault is built. Nothing here checks
        /// or validates the new value.
        /// </summary>
        public System.String InvalidProperty
        {
            // Returns the last value stored, whether it came from the constructor or from a later
            // setter call.
            get { return _invalidProperty; }
            // IncompatibleSetting and InvalidDasRestartPriorityForFtVm pass invalidProperty down
            // to this class instead of keeping their own copy. An assignment here therefore
            // changes what those subclasses report as well.
            set { _invalidProperty = value; }
        }
    }

    /// <summary>
    /// Subclass of InvalidArgument, so a catch for InvalidArgument also catches it. It records the
    /// property that clashes with InvalidProperty.
    /// </summary>
    public class IncompatibleSetting : InvalidArgument
    {
        /// <summary>
        /// Backing store for ConflictingProperty. Unlike the InvalidArgument constructor, no
        /// parameter of this constructor has a default, so callers must supply every value,
        /// including a null conflictingProperty.
        /// </summary>
        private string _conflictingProperty;

        /// <summary>
        /// invalidProperty and conflictingProperty are both strings. Passing them swapped compiles
        /// and reverses which property is reported as the one in conflict.
        /// </summary>
        public IncompatibleSetting
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.String invalidProperty,
            System.String conflictingProperty
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage,
                invalidProperty
                )
        {
            // invalidProperty has already been handed to InvalidArgument by the base call, so the
            // pair is split across two classes. For example, passing "a" then "b" yields
            // InvalidProperty "a" and ConflictingProperty "b".
            _conflictingProperty = conflictingProperty;
        }

        /// <summary>
        /// Nothing links this value to InvalidProperty. The two can be equal, and either one can be
        /// null.
        /// </summary>
        public System.String ConflictingProperty
        {
            get { return _conflictingProperty; }
            // Assigning here leaves InvalidProperty untouched, and assigning InvalidProperty
            // leaves this value untouched.
            set { _conflictingProperty = value; }
        }
    }

    /// <summary>
    /// Adds no fields of its own. The file argument is stored by FileFault.
    /// </summary>
    public class IncorrectFileType : FileFault
    {
        /// <summary>
        /// All thirteen parameters are required. file is passed last to FileFault, and the empty
        /// body means this class holds no state of its own.
        /// </summary>
        public IncorrectFileType
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.String file
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage,
                file
                )
        {
        }
    }

    /// <summary>
    /// Derives from NotEnoughLicenses, so a catch for NotEnoughLicenses also catches this fault. It
    /// takes no arguments beyond the common fault data.
    /// </summary>
    public class IncorrectHostInformation : NotEnoughLicenses
    {
        /// <summary>
        /// The twelve common values go to NotEnoughLicenses in their usual order. Because the body
        /// is empty, whatever this fault carries is held by NotEnoughLicenses and its bases.
        /// </summary>
        public IncorrectHostInformation
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
        }
    }

    /// <summary>
    /// Adds no state of its own. It exists only so that a catch can tell this case apart from other
    /// MigrationFeatureNotSupported faults.
    /// </summary>
    public class IndependentDiskVMotionNotSupported : MigrationFeatureNotSupported
    {
        /// <summary>
        /// All three migration arguments go straight through to MigrationFeatureNotSupported in the
        /// order atSourceHost, failedHostName, failedHost. failedHostName and failedHost are both
        /// strings, so reordering them compiles and silently swaps the reported hosts.
        /// </summary>
        public IndependentDiskVMotionNotSupported
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.Boolean atSourceHost,
            System.String failedHostName,
            System.String failedHost
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage,
                atSourceHost,
                failedHostName,
                failedHost
                )
        {
        }
    }

    /// <summary>
    /// Common base for the resource shortage faults. A single catch on it covers the CPU, memory,
    /// host capacity, standby, storage and agent VM cases.
    /// </summary>
    public class InsufficientResourcesFault : VimFault
    {
        /// <summary>
        /// Only errorId, errorCategory and message are required here. severity defaults to Error
        /// and the remaining values default to null, so a call such as new
        /// InsufficientResourcesFault("id", category, "text") is enough. The subclasses in this
        /// file do not rely on these defaults: each passes all twelve values explicitly.
        /// </summary>
        public InsufficientResourcesFault
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity = VimException.VimExceptionSeverity.Error,
            object targetObject = null,
            Exception innerException = null,
            string recommendedAction = null,
            string connectionId = null,
            System.String dynamicType = null,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal = null,
            VimException.MethodFault faultCause = null,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage = null
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
        }
    }

    /// <summary>
    /// Adds a host name and two agent VM counts to the resource-shortage base. All three values
    /// live in this class, and none of them is passed to InsufficientResourcesFault.
    /// </summary>
    public class InsufficientAgentVmsDeployed : InsufficientResourcesFault
    {
        /// <summary>
        /// Held only here, and null is accepted. This class does not derive from
        /// InsufficientHostCapacityFault, so its host name is exposed as HostName rather than Host.
        /// </summary>
        private string _hostName;
        /// <summary>
        /// The required and current counts are stored as given. Nothing enforces that current is
        /// less than required, and nothing rejects negative counts.
        /// </summary>
        private int _requiredNumAgentVms;
        /// <summary>
        /// Nothing here derives a shortfall from the two counts. For example, with a required count
        /// of 3 and a current count of 1, the gap of 2 exists only if a reader subtracts
        /// CurrentNumAgentVms from RequiredNumAgentVms.
        /// </summary>
        private int _currentNumAgentVms;

        /// <summary>
        /// The three extra arguments follow the common data in the order hostName,
        /// requiredNumAgentVms, currentNumAgentVms. The two counts share a type, so passing them
        /// swapped compiles and reverses required and current.
        /// </summary>
        public InsufficientAgentVmsDeployed
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.String hostName,
            System.Int32 requiredNumAgentVms,
            System.Int32 currentNumAgentVms
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
            // These assignments run after the base constructor returns. The values stay in this
            // class and never reach InsufficientResourcesFault.
            _hostName = hostName;
            _requiredNumAgentVms = requiredNumAgentVms;
            _currentNumAgentVms = currentNumAgentVms;
        }

        public System.String HostName
        {
            get { return _hostName; }
            // Replaces the host name outright. The counts are not touched.
            set { _hostName = value; }
        }

        public System.Int32 RequiredNumAgentVms
        {
            get { return _requiredNumAgentVms; }
            // A new required count is not checked against CurrentNumAgentVms, so the two can end
            // up in any relation.
            set { _requiredNumAgentVms = value; }
        }

        public System.Int32 CurrentNumAgentVms
        {
            get { return _currentNumAgentVms; }
            // Can be set above RequiredNumAgentVms. The class recomputes nothing when this
            // changes.
            set { _currentNumAgentVms = value; }
        }
    }

    /// <summary>
    /// A CPU shortage with no host attached. InsufficientHostCpuCapacityFault reaches the resource
    /// base through InsufficientHostCapacityFault instead, so a type check for this class does not
    /// match that one.
    /// </summary>
    public class InsufficientCpuResourcesFault : InsufficientResourcesFault
    {
        /// <summary>
        /// Both values are kept as 64-bit integers exactly as given. Nothing checks that requested
        /// is greater than unreserved, and nothing rejects negative values.
        /// </summary>
        private long _unreserved;
        /// <summary>
        /// Kept alongside _unreserved with no derived difference. For example, an unreserved value
        /// of 500 and a requested value of 800 describe a gap of 300 only once a reader subtracts
        /// Unreserved from Requested.
        /// </summary>
        private long _requested;

        /// <summary>
        /// unreserved and requested follow the twelve common values in that order. Both are Int64,
        /// so passing them swapped compiles and silently exchanges them.
        /// </summary>
        public InsufficientCpuResourcesFault
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.Int64 unreserved,
            System.Int64 requested
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
            // Both values are set after the base call. InsufficientResourcesFault never receives
            // them.
            _unreserved = unreserved;
            _requested = requested;
        }

        public System.Int64 Unreserved
        {
            get { return _unreserved; }
            // Setting Unreserved leaves Requested unchanged. Any relation between the two is left
            // for readers to check.
            set { _unreserved = value; }
        }

        public System.Int64 Requested
        {
            get { return _requested; }
            // Takes any Int64, negative values and zero included.
            set { _requested = value; }
        }
    }

    /// <summary>
    /// Carries no values beyond the common data. Only its type separates it from the other
    /// resource-shortage faults.
    /// </summary>
    public class InsufficientFailoverResourcesFault : InsufficientResourcesFault
    {
        /// <summary>
        /// Every parameter is required here, even though the InsufficientResourcesFault constructor
        /// it calls offers defaults for severity onward.
        /// </summary>
        public InsufficientFailoverResourcesFault
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
        }
    }

    /// <summary>
    /// Keeps the host name for host-level capacity faults. Subclasses pass host through to this
    /// class rather than storing it themselves.
    /// </summary>
    public class InsufficientHostCapacityFault : InsufficientResourcesFault
    {
        /// <summary>
        /// Backing store for Host. The constructor sets it once; after that it changes only through
        /// the Host setter. A null host is stored without complaint.
        /// </summary>
        private string _host;

        /// <summary>
        /// host is the only argument this class keeps. The twelve common values continue up to
        /// InsufficientResourcesFault.
        /// </summary>
        public InsufficientHostCapacityFault
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.String host
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
            // Runs after InsufficientResourcesFault has received the common data. Subclasses reach
            // this field only through their base call.
            _host = host;
        }

        public System.String Host
        {
            get { return _host; }
            // Changing Host here also changes what the host-level CPU, memory and per-CPU
            // subclasses report, because they keep no host of their own.
            set { _host = value; }
        }
    }

    /// <summary>
    /// This class keeps its own Unreserved and Requested fields, which are separate from the ones
    /// on InsufficientCpuResourcesFault. That is because it derives from
    /// InsufficientHostCapacityFault and not from that class. Code that reads CPU shortfall values
    /// has to handle both types.
    /// </summary>
    public class InsufficientHostCpuCapacityFault : InsufficientHostCapacityFault
    {
        /// <summary>
        /// Held as Int64, the same type InsufficientCpuResourcesFault uses, so values from the two
        /// types can be compared without conversion.
        /// </summary>
        private long _unreserved;
        /// <summary>
        /// Stored exactly as passed. Like its sibling, this class computes no shortfall.
        /// </summary>
        private long _requested;

        /// <summary>
        /// The extra arguments come in the order host, unreserved, requested. host goes up to
        /// InsufficientHostCapacityFault, while the two counts stay in this class.
        /// </summary>
        public InsufficientHostCpuCapacityFault
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.String host,
            System.Int64 unreserved,
            System.Int64 requested
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage,
                host
                )
        {
            // Both values are assigned only after InsufficientHostCapacityFault has stored host.
            _unreserved = unreserved;
            _requested = requested;
        }

        public System.Int64 Unreserved
        {
            get { return _unreserved; }
            // No check against Requested is made when this changes.
            set { _unreserved = value; }
        }

        public System.Int64 Requested
        {
            get { return _requested; }
            // Any Int64 is accepted, including zero and negative values.
            set { _requested = value; }
        }
    }

    /// <summary>
    /// This class keeps its own Unreserved and Requested fields, which are separate from the ones
    /// on InsufficientMemoryResourcesFault, because it derives from InsufficientHostCapacityFault.
    /// Only the host-level variant carries a Host.
    /// </summary>
    public class InsufficientHostMemoryCapacityFault : InsufficientHostCapacityFault
    {
        /// <summary>
        /// Held as Int64, matching InsufficientMemoryResourcesFault, so readers can compare the two
        /// types directly.
        /// </summary>
        private long _unreserved;
        /// <summary>
        /// Not reconciled with _unreserved in any way.
        /// </summary>
        private long _requested;

        /// <summary>
        /// The argument order matches the host CPU variant: host first, then unreserved, then
        /// requested. The two Int64 values can be swapped without a compile error.
        /// </summary>
        public InsufficientHostMemoryCapacityFault
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.String host,
            System.Int64 unreserved,
            System.Int64 requested
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage,
                host
                )
        {
            // These assignments follow the base chain, which has already stored host and the
            // common data.
            _unreserved = unreserved;
            _requested = requested;
        }

        public System.Int64 Unreserved
        {
            get { return _unreserved; }
            // Replaces the stored value with no range or relation check.
            set { _unreserved = value; }
        }

        public System.Int64 Requested
        {
            get { return _requested; }
            // Setting this leaves Unreserved and Host unchanged.
            set { _requested = value; }
        }
    }

    /// <summary>
    /// A memory shortage with no host attached. The host-level variant stores its own Unreserved
    /// and Requested, so a reader handling both types must read each type's properties separately.
    /// </summary>
    public class InsufficientMemoryResourcesFault : InsufficientResourcesFault
    {
        /// <summary>
        /// Int64, like the other shortage values in this file. The constructor stores it with no
        /// check.
        /// </summary>
        private long _unreserved;
        /// <summary>
        /// Paired with _unreserved. No difference between the two is held or computed.
        /// </summary>
        private long _requested;

        /// <summary>
        /// unreserved then requested, after the common data. Swapping the two Int64 values compiles
        /// and reverses their meaning.
        /// </summary>
        public InsufficientMemoryResourcesFault
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.Int64 unreserved,
            System.Int64 requested
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
            // Neither value is passed to InsufficientResourcesFault. Both are held only here.
            _unreserved = unreserved;
            _requested = requested;
        }

        public System.Int64 Unreserved
        {
            get { return _unreserved; }
            // Accepts any Int64 without comparing it to Requested.
            set { _unreserved = value; }
        }

        public System.Int64 Requested
        {
            get { return _requested; }
            // Setting it does not touch Unreserved.
            set { _requested = value; }
        }
    }

    /// <summary>
    /// Adds no fields. The host argument is stored by InsufficientHostCapacityFault.
    /// </summary>
    public class InsufficientPerCpuCapacity : InsufficientHostCapacityFault
    {
        /// <summary>
        /// host is passed last to InsufficientHostCapacityFault. The empty body adds no state, so
        /// Host is the only extra data this fault exposes.
        /// </summary>
        public InsufficientPerCpuCapacity
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.String host
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage,
                host
                )
        {
        }
    }

    /// <summary>
    /// Base for the standby CPU and memory faults, so a catch on it covers both.
    /// </summary>
    public class InsufficientStandbyResource : InsufficientResourcesFault
    {
        /// <summary>
        /// Forwards the twelve common values unchanged. The standby CPU and memory subclasses each
        /// add their own Available and Requested fields beneath this class.
        /// </summary>
        public InsufficientStandbyResource
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
        }
    }

    /// <summary>
    /// Reports Available and not Unreserved, unlike the other CPU faults. Code that compares values
    /// across these classes must pair Available with Requested here.
    /// </summary>
    public class InsufficientStandbyCpuResource : InsufficientStandbyResource
    {
        /// <summary>
        /// Backing store for Available. It is assigned by the constructor and otherwise only
        /// through the setter.
        /// </summary>
        private long _available;
        /// <summary>
        /// Stored independently of _available. For example, an available value of 200 and a
        /// requested value of 350 mean a gap of 150 only when a reader subtracts Available from
        /// Requested.
        /// </summary>
        private long _requested;

        /// <summary>
        /// available and requested follow the common data in that order. Both are Int64, so a swap
        /// compiles and goes unnoticed.
        /// </summary>
        public InsufficientStandbyCpuResource
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.Int64 available,
            System.Int64 requested
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
            // Set after InsufficientStandbyResource and its bases have taken the common values.
            _available = available;
            _requested = requested;
        }

        public System.Int64 Available
        {
            get { return _available; }
            // Replaced as given, with no comparison to Requested.
            set { _available = value; }
        }

        public System.Int64 Requested
        {
            get { return _requested; }
            // Any Int64 is accepted, including values below Available.
            set { _requested = value; }
        }
    }

    /// <summary>
    /// Reports Available and not Unreserved, unlike the other memory faults. Both values are stored
    /// exactly as passed, with no unit conversion and no range check.
    /// </summary>
    public class InsufficientStandbyMemoryResource : InsufficientStandbyResource
    {
        /// <summary>
        /// Backing store for Available. The memory variant is laid out the same way as the standby
        /// CPU variant.
        /// </summary>
        private long _available;
        /// <summary>
        /// Nothing ties this to _available or derives a difference from the two.
        /// </summary>
        private long _requested;

        /// <summary>
        /// The same argument order as the standby CPU fault: available then requested, both Int64,
        /// so a swap compiles without error.
        /// </summary>
        public InsufficientStandbyMemoryResource
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.Int64 available,
            System.Int64 requested
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
            // Assigned after the base chain finishes. InsufficientStandbyResource holds neither
            // value.
            _available = available;
            _requested = requested;
        }

        public System.Int64 Available
        {
            get { return _available; }
            // Changes only this value. Requested keeps its previous value.
            set { _available = value; }
        }

        public System.Int64 Requested
        {
            get { return _requested; }
            // Takes any Int64 value with no bound.
            set { _requested = value; }
        }
    }

    /// <summary>
    /// Carries only the common data. The storage shortage is told apart from the other resource
    /// faults by its type alone.
    /// </summary>
    public class InsufficientStorageSpace : InsufficientResourcesFault
    {
        /// <summary>
        /// Every parameter is required, and all twelve values go unchanged to
        /// InsufficientResourcesFault.
        /// </summary>
        public InsufficientStorageSpace
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
        }
    }

    /// <summary>
    /// Derives directly from VimFault, not from InvalidArgument, so a catch or type check on
    /// InvalidArgument does not match it. It adds no fields.
    /// </summary>
    public class InvalidAffinitySettingFault : VimFault
    {
        /// <summary>
        /// The body is empty, so the twelve common values are all this fault carries.
        /// </summary>
        public InvalidAffinitySettingFault
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
        }
    }

    /// <summary>
    /// Another direct VimFault subclass with no extra data. Only its type distinguishes it.
    /// </summary>
    public class InvalidBmcRole : VimFault
    {
        /// <summary>
        /// All twelve values are required and go to VimFault in their usual order.
        /// </summary>
        public InvalidBmcRole
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
        }
    }

    /// <summary>
    /// The text argument is kept here. HostConfigFault receives only the common fault data.
    /// </summary>
    public class PlatformConfigFault : HostConfigFault
    {
        /// <summary>
        /// Backing store for Text. It is the only value this class adds on top of HostConfigFault.
        /// </summary>
        private string _text;

        /// <summary>
        /// text follows the common data. Null is accepted, and InvalidBundle supplies this argument
        /// through its own base call.
        /// </summary>
        public PlatformConfigFault
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.String text
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
            // Assigned after HostConfigFault has received the common values.
            _text = text;
        }

        /// <summary>
        /// Read-write. Because InvalidBundle stores no text of its own, a change here is also what
        /// an InvalidBundle instance reports.
        /// </summary>
        public System.String Text
        {
            get { return _text; }
            set { _text = value; }
        }
    }

    /// <summary>
    /// Adds no fields. The text argument is stored by PlatformConfigFault.
    /// </summary>
    public class InvalidBundle : PlatformConfigFault
    {
        /// <summary>
        /// text is passed last to PlatformConfigFault, so InvalidBundle.Text and
        /// PlatformConfigFault.Text are the same field.
        /// </summary>
        public InvalidBundle
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.String text
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage,
                text
                )
        {
        }
    }

    /// <summary>
    /// Adds no fields. The error code and server values are both handed to InvalidCAMServer.
    /// </summary>
    public class InvalidCAMCertificate : InvalidCAMServer
    {
        /// <summary>
        /// errorCode is Nullable&lt;Int32&gt;, so a missing code (null) stays distinct from a code
        /// of 0. The values are passed in the order errorCode, camServer.
        /// </summary>
        public InvalidCAMCertificate
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            Nullable<System.Int32> errorCode,
            System.String camServer
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage,
                errorCode,
                camServer
                )
        {
        }
    }

    /// <summary>
    /// Base for login failures. InvalidClientCertificate derives from it, so a catch for
    /// InvalidLogin also catches certificate rejections.
    /// </summary>
    public class InvalidLogin : VimFault
    {
        /// <summary>
        /// Forwards only the common data to VimFault. The body is empty.
        /// </summary>
        public InvalidLogin
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
        }
    }

    /// <summary>
    /// Adds no fields of its own. It shares all of its data with InvalidLogin.
    /// </summary>
    public class InvalidClientCertificate : InvalidLogin
    {
        /// <summary>
        /// Every parameter is required. The twelve values go unchanged to InvalidLogin.
        /// </summary>
        public InvalidClientCertificate
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
        }
    }

    /// <summary>
    /// Derives straight from VimException.MethodFault rather than from RuntimeFault or VimFault, so
    /// a catch written for either of those two bases will not see this fault. It adds no fields of
    /// its own.
    /// </summary>
    public class InvalidCollectorVersion : VimException.MethodFault
    {
        /// <summary>
        /// Takes the same twelve values as the VimFault-based faults, but sends them directly to
        /// VimException.MethodFault.
        /// </summary>
        public InvalidCollectorVersion
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage
                )
        {
        }
    }

    /// <summary>
    /// Extends InvalidDeviceSpec with a controller key. The property and deviceIndex values stay
    /// with InvalidDeviceSpec.
    /// </summary>
    public class InvalidController : InvalidDeviceSpec
    {
        /// <summary>
        /// Backing store for ControllerKey. The constructor sets it, and afterwards only the setter
        /// changes it.
        /// </summary>
        private int _controllerKey;

        /// <summary>
        /// The property and deviceIndex arguments go to InvalidDeviceSpec in that order, ahead of
        /// controllerKey. All three are typed, and property is the only string among them, so a
        /// swap of deviceIndex and controllerKey still compiles and ends up in the wrong property
        /// without any error.
        /// </summary>
        public InvalidController
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.String property,
            System.Int32 deviceIndex,
            System.Int32 controllerKey
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage,
                property,
                deviceIndex
                )
        {
            // Runs after InvalidDeviceSpec has received property and deviceIndex. Only the
            // controller key is stored here.
            _controllerKey = controllerKey;
        }

        /// <summary>
        /// Read-write with no check. Any Int32 value, negative ones included, is kept as given.
        /// </summary>
        public System.Int32 ControllerKey
        {
            get { return _controllerKey; }
            set { _controllerKey = value; }
        }
    }

    /// <summary>
    /// Keeps both the vm value and vmName. The property on the fault comes from InvalidArgument.
    /// </summary>
    public class InvalidDasRestartPriorityForFtVm : InvalidArgument
    {
        /// <summary>
        /// Backing store for Vm. It is separate from InvalidProperty, which InvalidArgument holds.
        /// </summary>
        private string _vm;
        /// <summary>
        /// Held beside _vm. Nothing keeps the two values consistent with each other.
        /// </summary>
        private string _vmName;

        /// <summary>
        /// vm and vmName are both strings. Passing them swapped compiles and silently exchanges the
        /// two values.
        /// </summary>
        public InvalidDasRestartPriorityForFtVm
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.String invalidProperty,
            System.String vm,
            System.String vmName
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage,
                invalidProperty
                )
        {
            // invalidProperty has already gone to InvalidArgument. Only vm and vmName are kept
            // here, each stored as given, null included.
            _vm = vm;
            _vmName = vmName;
        }

        public System.String Vm
        {
            get { return _vm; }
            // Changing Vm leaves VmName as it was, so the two can drift apart.
            set { _vm = value; }
        }

        public System.String VmName
        {
            get { return _vmName; }
            // Replaced outright, with no check against Vm.
            set { _vmName = value; }
        }
    }

    /// <summary>
    /// Adds a datastore path to InvalidDatastore. The datastore and name values are held by that
    /// base, not here.
    /// </summary>
    public class InvalidDatastorePath : InvalidDatastore
    {
        /// <summary>
        /// Backing store for DatastorePath. It is written by the constructor and afterwards only
        /// through the setter.
        /// </summary>
        private string _datastorePath;

        /// <summary>
        /// The datastore and name arguments are handed to InvalidDatastore in that order. Both are
        /// strings, so passing them swapped compiles and quietly reports the wrong values. Only
        /// datastorePath is kept on this class.
        /// </summary>
        public InvalidDatastorePath
        (
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            System.String dynamicType,
            System.Collections.Generic.List<System.Object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            System.String datastore,
            System.String name,
            System.String datastorePath
        )
            : base(
                errorId,
                errorCategory,
                message,
                severity,
                targetObject,
                innerException,
                recommendedAction,
                connectionId,
                dynamicType,
                dynamicPropertyInternal,
                faultCause,
                faultMessage,
                datastore,
                name
                )
        {
            // Assigned after InvalidDatastore has taken datastore and name. A null path is
            // accepted.
            _datastorePath = datastorePath;
        }

        /// <summary>
        /// Read-write, and independent of the datastore and name values held by the base class.
        /// </summary>
        public System.String DatastorePath
        {
            get { return _datastorePath; }
            set { _datastorePath = value; }
        }
    }
}
