/*
 * Holds the parameters shared by the OS customization spec cmdlets, plus a few checks that derived
 * classes call. PowerShell binds each parameter into a private or protected field. For the
 * value-typed parameters Type, AutoLogonCount, LicenseMode and LicenseMaxConnections, the setter
 * also raises a matching Specified flag, so later code can tell an explicit value from the type's
 * default. Derived cmdlets read the fields and call ValidateLicenseInfo to reject a per-server
 * license that has no connection limit. They call GetDomainUsernameAndPasswrd to get plain domain
 * credentials from either input form, and may call Verify32bitProcess to stop in a 64-bit process.
 */
using System;
using System.Management.Automation;
using System.Runtime.InteropServices;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
    ///<summary>
    ///Base class for all the setcmdlets in the customization component.
    ///</summary>
    public abstract class CustomizationCmdletBase : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
    {
        #region Parameter set names

        protected const string CLONE_PARAMETERSET_NAME = "Cloning";
        /// <summary>
        /// These names are used in the Parameter attributes below. A parameter listed under both
        /// the Windows and Linux names can be bound in either set. Supplying one listed only under
        /// the Windows name restricts binding to the Windows set.
        /// </summary>
        protected const string WINDOWS_PARAMETER_SET = "WindowsParameterSet";
        protected const string LINUX_PARAMETER_SET = "Linux";
        /// <summary>
        /// Equals one of the values NamingScheme accepts. That ValidateSet ignores case, so a value
        /// such as "VM" also passes, and a case-sensitive comparison against this constant would
        /// not match it.
        /// </summary>
        protected const string NAMING_SCHEME_VM = "vm";

        #endregion

        #region Instance properties

        private string _name;

        private string _adminPassword;

        /// <summary>
        /// Set to true by the AutoLogonCount setter. An int cannot be null, so this flag is the
        /// only way to tell an explicit 0 from an unset parameter.
        /// </summary>
        protected int _autoLogonCount;
        protected bool _autoLogonCountSpecified;

        private string _description;

        private string[] _dnsServer;

        private string[] _dnsSuffix;

        private string _domain;

        private PSCredential _domainCredentials;

        private string _domainUsername;

        private string _domainPassword;

        private string[] _guiRunOnce;

        private string _namingPrefix;

        private string _namingScheme;

        private string _productKey;

        protected string _timeZone;

        private string _workgroup;

        private LicenseMode _licenseMode;
        protected bool _licenseModeSpecified;

        private int _licenseMaxConnections;
        protected bool _licenseMaxConnectionsSpecified;

        protected OSCustomizationSpecType _type;
        protected bool _typeSpecified;

        #endregion

        #region Cmdlet parameters

        protected override Type[] AffectedObjectTypes
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Name of the OSCustomization spec that will be created
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Declared with a bare Parameter attribute, so PowerShell makes Type available in every
        /// parameter set, as it does Name. The setter also records _typeSpecified.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter]
        public OSCustomizationSpecType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                _typeSpecified = true;
            }
        }

        /// <summary>
        /// Accepted in both the Windows and Linux sets, unlike the Windows-only parameters such as
        /// GuiRunOnce and AdminPassword.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        [Parameter(ParameterSetName = LINUX_PARAMETER_SET)]
        public string[] DnsServer
        {
            get
            {
                return _dnsServer;
            }
            set
            {
                _dnsServer = value;
            }
        }

        [ValidateNotNullOrEmpty]
        [Parameter(ParameterSetName = LINUX_PARAMETER_SET)]
        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        public string[] DnsSuffix
        {
            get
            {
                return _dnsSuffix;
            }
            set
            {
                _dnsSuffix = value;
            }
        }

        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        public string[] GuiRunOnce
        {
            get { return _guiRunOnce; }
            set { _guiRunOnce = value; }
        }

        [ValidateNotNullOrEmpty]
        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        public string AdminPassword
        {
            get
            {
                return _adminPassword;
            }
            set
            {
                _adminPassword = value;
            }
        }

        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        public string TimeZone
        {
            get
            {
                return _timeZone;
            }
            set
            {
                _timeZone = value;
            }
        }

        /// <summary>
        /// ValidateRange rejects negatives before the setter runs. For example, -1 fails binding,
        /// while 0 is accepted and still marks _autoLogonCountSpecified.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ValidateRange(0, int.MaxValue)]
        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        public int AutoLogonCount
        {
            get
            {
                return _autoLogonCount;
            }
            set
            {
                _autoLogonCount = value;
                _autoLogonCountSpecified = true;
            }
        }

        [ValidateNotNullOrEmpty]
        [Parameter(ParameterSetName = LINUX_PARAMETER_SET)]
        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        public string Domain
        {
            get
            {
                return _domain;
            }
            set
            {
                _domain = value;
            }
        }

        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        public string Workgroup
        {
            get
            {
                return _workgroup;
            }
            set
            {
                _workgroup = value;
            }
        }

        /// <summary>
        /// When set, GetDomainUsernameAndPasswrd takes both the name and the password from this
        /// credential and ignores DomainUsername and DomainPassword.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        public PSCredential DomainCredentials
        {
            get
            {
                return _domainCredentials;
            }
            set
            {
                _domainCredentials = value;
            }
        }

        /// <summary>
        /// Read by GetDomainUsernameAndPasswrd only when DomainCredentials is null.
        /// </summary>
        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        public string DomainUsername
        {
            get
            {
                return _domainUsername;
            }
            set
            {
                _domainUsername = value;
            }
        }

        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        public string DomainPassword
        {
            get
            {
                return _domainPassword;
            }
            set
            {
                _domainPassword = value;
            }
        }

        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        public string ProductKey
        {
            get { return _productKey; }
            set { _productKey = value; }
        }

        /// <summary>
        /// ValidateSet limits the value to custom, fixed, prefix or vm in any casing. The setter
        /// stores the string as typed, so "Prefix" stays "Prefix".
        /// </summary>
        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        [Parameter(ParameterSetName = LINUX_PARAMETER_SET)]
        [ValidateSet("custom", "fixed", "prefix", "vm", IgnoreCase = true)]
        public string NamingScheme
        {
            get
            {
                return _namingScheme;
            }
            set
            {
                _namingScheme = value;
            }
        }

        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        [Parameter(ParameterSetName = LINUX_PARAMETER_SET)]
        public string NamingPrefix
        {
            get
            {
                return _namingPrefix;
            }
            set
            {
                _namingPrefix = value;
            }
        }

        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        [Parameter(ParameterSetName = LINUX_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        [ValidateNotNullOrEmpty]
        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        public LicenseMode LicenseMode
        {
            get
            {
                return _licenseMode;
            }
            set
            {
                _licenseMode = value;
                _licenseModeSpecified = true;
            }
        }

        /// <summary>
        /// Must be at least 1. ValidateLicenseInfo requires this parameter when LicenseMode is
        /// PerServer, which is why its setter records _licenseMaxConnectionsSpecified.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ValidateRange(1, int.MaxValue)]
        [Parameter(ParameterSetName = WINDOWS_PARAMETER_SET)]
        public int LicenseMaxConnections
        {
            get
            {
                return _licenseMaxConnections;
            }
            set
            {
                _licenseMaxConnections = value;
                _licenseMaxConnectionsSpecified = true;
            }
        }

        #endregion



        #region cmdlet framework methods

        /// <summary>
        /// The four skipped names are exactly the parameters whose setters raise a Specified flag.
        /// </summary>
        public CustomizationCmdletBase()
        {
            // Parameters with different default value determined by the parameter set (Windows/Linux) will be skipped
            // during the parameters auto backup and restore.
            _parameterBackupHelper.SetPropertySkipList(
                "Type", "AutoLogonCount", "LicenseMode", "LicenseMaxConnections");
        }

        #endregion


        #region Protected members

        /// <summary>
        /// Returns domain credentials from whichever form was supplied. A PSCredential takes
        /// priority; otherwise DomainUsername and DomainPassword are returned as they are, and
        /// either may be null.
        /// </summary>
        protected void GetDomainUsernameAndPasswrd(out string username, out string password)
        {
            if (DomainCredentials != null)
            {
                username = DomainCredentials.UserName;
                // SecureStringToBSTR copies the secret into unmanaged memory. The finally block
                // zeroes and frees that copy even if reading it fails, while the returned password
                // string remains an ordinary managed string.
                IntPtr passwordUnmanagedPointer = Marshal.SecureStringToBSTR(DomainCredentials.Password);
                try
                {
                    password = Marshal.PtrToStringBSTR(passwordUnmanagedPointer);
                }
                finally
                {
                    Marshal.ZeroFreeBSTR(passwordUnmanagedPointer);
                }
            }
            else
            {
                username = DomainUsername;
                password = DomainPassword;
            }
        }

        /// <summary>
        /// Throws a client-side InvalidArgument error for one combination only: LicenseMode set to
        /// PerServer with LicenseMaxConnections never bound. PerServer with 5 connections passes,
        /// and so does an unset LicenseMode, because its flag short-circuits the check.
        /// </summary>
        protected void ValidateLicenseInfo()
        {
            // LicenseMaxConnections must be specified if the LicenseMode is Perserver.
            if (_licenseModeSpecified &&
                _licenseMode == LicenseMode.PerServer &&
                !_licenseMaxConnectionsSpecified)
            {
                throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Core_CustomizationCmdletBase_ValidateLicenseInfo_LicenseParametersConflict",
                    EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                    null,
                    null,
                    typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
                    ResourceHelper.ResourceService,
                    null);
            }
        }

        /// <summary>
        /// IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one. This method therefore throws
        /// an InvalidArgument client-side error in a 64-bit process and returns silently otherwise.
        /// </summary>
        protected void Verify32bitProcess()
        {
            if (IntPtr.Size == 8)
            {
                throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Core_CustomizationCmdletBase_Verify32bitProcess",
                    EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                    null,
                    null,
                    typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
                    ResourceHelper.ResourceService,
                    null);
            }
        }

        #endregion
    }
}
