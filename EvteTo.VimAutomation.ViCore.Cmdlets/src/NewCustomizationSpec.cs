/*
 * Implements a PowerShell cmdlet that creates OS customization specs, either from individual
 * Windows or Linux settings or by cloning an existing spec that is passed in or piped. For each
 * record, TryValidateParameterListEx_OnProcessRecord fills in defaults and validates the settings;
 * in the clone set it instead requires a Name or a Type. DoWork then builds the spec. Persistent
 * clones go through the connected client's guest service, while non-persistent clones and new
 * specs go through the core service factory. Instance fields remember which client-side specs were
 * already produced, so later DoWork calls on the same instance skip them. Results are written to
 * the pipeline and no tasks are returned.
 */
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Without any parameters PowerShell binds the "Linux" set, so a bare call takes the settings
   /// path rather than cloning. SupportsShouldProcess lets DoWork ask for confirmation before it
   /// creates anything.
   /// </summary>
   [Cmdlet(VerbsCommon.New, "OSCustomizationSpec", DefaultParameterSetName = "Linux", ConfirmImpact = ConfirmImpact.Low, SupportsShouldProcess = true)]
   public class NewCustomizationSpec : CustomizationCmdletBase
   {
      #region Fields

      /// <summary>
      /// Accepted in the Windows and Linux sets, and ValidateSet ignores case. When it is left out,
      /// SetDefaultValues sets it to "windows", even in the default "Linux" set.
      /// </summary>
      [Parameter(ParameterSetName = "WindowsParameterSet")]
      [Parameter(ParameterSetName = "Linux")]
      [ValidateSet("Windows", "Linux", IgnoreCase = true)] 
      public string OSType
      {
         get
         {
            return _osType;
         }
         set
         {
            _osType = value;
         }
      }

      /// <summary>
      /// ChangeSid and DeleteAccounts belong only to the Windows set. If they are omitted they stay
      /// false, and they are passed unchanged to NewCustomizationSpec.
      /// </summary>
      [Parameter(ParameterSetName = "WindowsParameterSet", Mandatory = false)]
      public SwitchParameter ChangeSid
      {
         get
         {
            return _changeSID;
         }
         set
         {
            _changeSID = value;
         }
      }

      [Parameter(ParameterSetName = "WindowsParameterSet", Mandatory = false)]
      public SwitchParameter DeleteAccounts
      {
         get
         {
            return _deleteAccounts;
         }
         set
         {
            _deleteAccounts = value;
         }
      }

      /// <summary>
      /// FullName and OrgName are mandatory only in the Windows set. Supplying either one therefore
      /// selects that set, and ValidateInput then rejects an OSType of Linux.
      /// </summary>
      [Parameter(ParameterSetName = "WindowsParameterSet", Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string FullName
      {
         get
         {
            return _fullName;
         }
         set
         {
            _fullName = value;
         }
      }

      [Parameter(ParameterSetName = "WindowsParameterSet", Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string OrgName
      {
         get
         {
            return _orgName;
         }
         set
         {
            _orgName = value;
         }
      }

      /// <summary>
      /// This is the only parameter of the clone set, and it is mandatory there. It can arrive from
      /// the pipeline or through the Spec alias, and ObnArgumentTransformation converts the bound
      /// argument to an OSCustomizationSpec.
      /// </summary>
      [Parameter(ParameterSetName = "Cloning", Mandatory = true, ValueFromPipeline = true)]
      [Alias("Spec")]
      [ObnArgumentTransformation(typeof(OSCustomizationSpec))]
      [ValidateNotNullOrEmpty]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory = true)]
      public OSCustomizationSpec OSCustomizationSpec   
      {
         get
         {
            return _spec;
         }
         set
         {
            _spec = value;
         }
      }

      /// <summary>
      /// Belongs to no parameter set, so it can be used with every set. ConnectionListFromParameter
      /// turns these servers into the connections the cmdlet works against.
      /// </summary>
      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      /// <summary>
      /// Converts the Server parameter through the shared BaseCmdlet helper, so server selection
      /// and default connection handling are not repeated here.
      /// </summary>
      public override System.Collections.Generic.List<VIConnection> ConnectionListFromParameter
      { 
         get
         {
            return EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet.GetConnectionListFromParameter(Server);
         } 
      }

      private OSCustomizationSpec _spec;
     
      /// <summary>
      /// Names of specs created while Type was given as NonPersistent. DoWork checks this list at
      /// its start so that such a spec is not created again.
      /// </summary>
      private readonly System.Collections.Generic.List<string> _clientSideCreatedSpecs = new System.Collections.Generic.List<string>();

      /// <summary>
      /// Used as a set of names: only the keys matter and every value is null. It records
      /// non-persistent clones already made, so the core service is not asked to clone the same
      /// name twice.
      /// </summary>
      private System.Collections.Generic.Dictionary<string, object> _createdClientSideSpecs = new System.Collections.Generic.Dictionary<string,object>();

      /// <summary>
      /// Set once a spec has been built through the settings path without a persistent server
      /// target. After that, later DoWork calls on this instance skip NewCustomizationSpec.
      /// </summary>
      private bool _isCreatedClientside;

      private bool _changeSID;

      private bool _deleteAccounts;

      private string _osType;

      private string _fullName;

      private string _orgName;

      private VIServer[] _server;

      #endregion

      #region Constructor

      /// <summary>
      /// _opName is filled in from a resource string. DoWork formats it into the ShouldProcess
      /// action message.
      /// </summary>
      public NewCustomizationSpec() : base()
      {
         _opName = EvteTo.VimAutomation.ViCore.Cmdlets.ResourceHelper.ResourceService.GetString("Core_NewCustomizationSpec_Ctor_OperationName");
      }

      #endregion

      /// <summary>
      /// After the base checks, Verify32bitProcess also runs at begin-processing, before any record
      /// is handled.
      /// </summary>
      protected override void TryValidateParameterList_OnBeginProcessing()
      {
        base.TryValidateParameterList_OnBeginProcessing();

        Verify32bitProcess();
      }

      /// <summary>
      /// Runs for each record. In the clone set, an error is raised if Name is null or empty and
      /// Type was not given, because then the new spec would have neither a name of its own nor a
      /// type to set. It returns true whenever it does not throw.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // SetDefaultValues has to run before ValidateInput. ValidateInput calls OSType.ToLower()
         // and compares NamingScheme, and both of those could still be null if it ran first.
         if (ParameterSetName != CLONE_PARAMETERSET_NAME)
         {
            SetDefaultValues();
            ValidateInput();
         }
         //RequiredTypeOrName
         if (ParameterSetName == CLONE_PARAMETERSET_NAME && string.IsNullOrEmpty(Name) && _typeSpecified == false)
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Core_NewCustomizationSpec_TryValidateParameterList_OnProcessRecord_RequiredTypeOrName",
                                                                                              EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, 
                                                                                              (object) null, 
                                                                                              (System.Exception) null,
                                                                                              typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
                                                                                              ResourceHelper.ResourceService,
                                                                                              (string) null);

         return true;          
      }

      /// <summary>
      /// The helper receives the cmdlet's delegate for writing non-terminating errors, together
      /// with a false flag.
      /// </summary>
      protected override ConnectionDispatchHelper CreateConnectionDispatchHelper(WriteNonTerminatingErrorDelegate writeNonTerminatingErrorDelegate)
      {
         return new ConnectionDispatchHelper(writeNonTerminatingErrorDelegate, false);
      }

      /// <summary>
      /// client can be null, for example when creating a non-persistent spec with no server, so
      /// every use of it below is guarded. The returned task list is always empty, because specs
      /// are written straight to the pipeline.
      /// </summary>
      protected override System.Collections.Generic.List<TaskInterop> DoWork(VIAutomation client, System.Collections.Generic.List<VIObjectCoreInterop> moList)
      {
       if (client != null)
         client.ConnectivityService.TryValidateVCConnection();
         // The work is skipped only when all three hold: this Name was already created, Type was
         // given, and it is NonPersistent. For example, a second call for the same name with -Type
         // NonPersistent writes nothing.
         if (!_clientSideCreatedSpecs.Contains(this.Name) || _typeSpecified == false || this.Type != OSCustomizationSpecType.NonPersistent)
         {
            string action = string.Format(ResourceHelper.ResourceService.GetString("Core_NewCustomizationSpec_DoWork_ActionMessage"), _opName);
            if (ShouldProcess(action, action, ResourceHelper.ResourceService.GetString("Core_NewCustomizationSpec_DoWork_ActionCaption")))
            {

               // The domain user name and password are resolved in one place by a helper outside
               // this file. They are used only on the settings path below.
               string domainUsername, domainPasswrd;
               GetDomainUsernameAndPasswrd(out domainUsername, out domainPasswrd);

               // Results are keyed by spec name. Because Dictionary.Add throws on a duplicate key,
               // each call can add at most one spec under a given name.
               System.Collections.Generic.Dictionary<string, OSCustomizationSpec> result = new System.Collections.Generic.Dictionary<string, OSCustomizationSpec>();
                  
               if (ParameterSetName == CLONE_PARAMETERSET_NAME)
               {
                  // An explicitly given Type takes priority. Otherwise the clone keeps the type of
                  // the source spec, so cloning a persistent spec without Type also needs a
                  // server.
                  OSCustomizationSpecType type = _typeSpecified ? Type : _spec.Type;
                    
                  if (type == OSCustomizationSpecType.Persistent)
                  {
                    // A persistent clone has to be stored on the server. With no client,
                    // MessageHelper.ThrowNotConnectedError is called instead of cloning.
                    if (client == null)
                      MessageHelper.ThrowNotConnectedError();
                    else
                    {
                      //persistent case - use client service
                      var ret = client.VmGuestService.CloneCustomizationSpec(EvteTo.VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<OSCustomizationSpecInterop>(_spec),
                                                                             Name ?? _spec.Name,
                                                                             type, client);

                      // A null result from the clone call adds nothing, and an empty collection is
                      // written.
                      if (ret != null)
                        result.Add(ret.Name, ret);
                    }
                  }
                  //Don't make the call to the remote server when creating client spec
                  else
                  {
                     //See if the client already has the spec. This is done to prevent VC calls.
                     if (!_createdClientSideSpecs.ContainsKey(Name ?? _spec.Name))                        
                     {
                       //NonPersistent case - use core service
                       var ret = ViCoreServiceFactory.ViCoreService.CloneCustomizationSpec(EvteTo.VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<OSCustomizationSpecInterop>(_spec),
                                                                                           Name ?? _spec.Name, 
                                                                                           type,
                                                                                           null);

                        // The name is recorded even if the clone returned null. A later call with
                        // the same name therefore does not try again.
                        if (ret != null)
                          result.Add(ret.Name, ret);

                        _createdClientSideSpecs[Name ?? _spec.Name] = null;
                     }
                  }
               }
               else
               {
                  // Once _isCreatedClientside is true, nothing is created here. The result stays
                  // empty and an empty collection is written.
                  if (!_isCreatedClientside)
                  {
                     // Options the user did not supply are passed as null rather than as their
                     // default values. This covers AutoLogonCount, LicenseMode,
                     // LicenseMaxConnections and Type, each tracked by its _…Specified flag.
                     // NamingScheme and OSType are converted by enum name from the strings that
                     // SetDefaultValues already filled.
                     OSCustomizationSpecInterop ret = ViCoreServiceFactory.ViCoreService.NewCustomizationSpec(
                                                                                                              AdminPassword, 
                                                                                                              _autoLogonCountSpecified ? AutoLogonCount : (int?)null,
                                                                                                              ChangeSid,
                                                                                                              DeleteAccounts,
                                                                                                              Description, 
                                                                                                              DnsServer,
                                                                                                              DnsSuffix, 
                                                                                                              Domain,
                                                                                                              domainUsername,
                                                                                                              domainPasswrd,
                                                                                                              FullName,
                                                                                                              GuiRunOnce, 
                                                                                                              Name, 
                                                                                                              NamingPrefix, 
                                                                                                              EvteTo.VimAutomation.Sdk.Util10.CommonUtil.ConvertEnumNameBased<NamingScheme>(NamingScheme),
                                                                                                              OrgName,
                                                                                                              EvteTo.VimAutomation.Sdk.Util10.CommonUtil.ConvertEnumNameBased<EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType>(OSType), 
                                                                                                              ProductKey, 
                                                                                                              TimeZone, 
                                                                                                              Workgroup,
                                                                                                              _licenseModeSpecified? LicenseMode:(LicenseMode?)null,
                                                                                                              _licenseMaxConnectionsSpecified?LicenseMaxConnections:(int?)null,
                                                                                                              _typeSpecified ? Type : (OSCustomizationSpecType?)null,
                                                                                                              client);
                     result.Add(ret.Name, ret);
                  }

                  // A spec that is non-persistent or has no Name is only built on the client. It
                  // is marked here so later calls do not build it again, while a named server-side
                  // spec can still be created on each call.
                  if (!_isCreatedClientside && (_type == OSCustomizationSpecType.NonPersistent || Name == null))
                     _isCreatedClientside = true;
               }
               
               // Only names from calls where Type was given as NonPersistent are recorded. This is
               // the list checked at the start of DoWork.
               if (_typeSpecified && Type == OSCustomizationSpecType.NonPersistent)
               {
                  if (result.Count > 0)
                     _clientSideCreatedSpecs.AddRange(result.Keys);
               }

               // The true argument enumerates the values, so each spec is written to the pipeline
               // as its own object and not as one collection.
               WriteObject(result.Values, true);
            }
         }    
         return new System.Collections.Generic.List<TaskInterop>();
      }

      /// <summary>
      /// Fills in defaults only where a value is null; an empty string is kept. Description and
      /// ProductKey become "", NamingScheme becomes the VM scheme, OSType becomes "windows" and
      /// AdminPassword becomes "*".
      /// </summary>
      private void SetDefaultValues()
      {
         Description = Description == null ? "" : Description;

         ProductKey = ProductKey == null ? "" : ProductKey;

         NamingScheme = NamingScheme == null ? NAMING_SCHEME_VM : NamingScheme;

         OSType = OSType == null ? "windows" : OSType;

         AdminPassword = AdminPassword == null ? "*" : AdminPassword;
      }

      /// <summary>
      /// Each check throws on the first rule broken. The last check requires a Name whenever Type
      /// is given as Persistent, because a server-side spec must be named.
      /// </summary>
      internal void ValidateInput()
      {
         ValidateLicenseInfo();



         // Exactly one of Domain and Workgroup must be given. If both or neither are given, the
         // two IsNullOrEmpty results are equal and the check throws; Domain "corp" with no
         // Workgroup passes.
         if (string.IsNullOrEmpty(Domain) == string.IsNullOrEmpty(Workgroup))
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Core_NewCustomizationSpec_DoWork_RequiredEitherDomainOrWorkgroup",
                                                                                    EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, 
                                                                                    (object) null, 
                                                                                    (System.Exception) null,
                                                                                    typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
                                                                                    ResourceHelper.ResourceService,
                                                                                    (string) null);
         }

         // Workgroup cannot be combined with any domain credential, whether DomainCredentials,
         // DomainUsername or DomainPassword.
         if (!string.IsNullOrEmpty(Workgroup) && (DomainCredentials != null || DomainPassword != null || DomainUsername != null))
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Core_SetCustomizationSpec_TryValidateParameterList_OnProcessRecord_ConflictingDomainAndWorkgroup",
                                                                                    EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, 
                                                                                    (object) null, 
                                                                                    (System.Exception) null,
                                                                                    typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
                                                                                    ResourceHelper.ResourceService,
                                                                                    (string) null);
         }

         // When joining a domain, a Windows spec needs some form of credentials. The OS type is
         // compared without regard to case, so "WINDOWS" and "windows" both trigger this rule, and
         // Linux specs are exempt.
         if (!string.IsNullOrEmpty(Domain) && DomainCredentials == null  && DomainUsername == null && DomainPassword == null && OSType.ToLower() == EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType.Windows.ToString().ToLower())
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Core_NewCustomizationSpec_DoWork_RequiredDomainCredentials", 
                                                                                    EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, 
                                                                                    (object) null, 
                                                                                    (System.Exception) null,
                                                                                    typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
                                                                                    ResourceHelper.ResourceService,
                                                                                    (string) null);
         }

         // The VM naming scheme and a naming prefix exclude each other. Any other scheme requires
         // a prefix, and the VM scheme forbids one. The schemes are compared ignoring case.
         if (NamingScheme != null)
         {
            if (NamingScheme.ToLower() != NAMING_SCHEME_VM.ToLower() && string.IsNullOrEmpty(NamingPrefix))
            {
               throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_NewCustomizationSpec_DoWork_RequiredNamigPrefix", "NamingPrefix");
            }

            if (NamingScheme.ToLower() == NAMING_SCHEME_VM.ToLower() && !string.IsNullOrEmpty(NamingPrefix))
            {
               throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_NewCustomizationSpec_DoWork_NamigPrefixConflict", "NamingPrefix");
            }
         }

         // Credentials can be given either as DomainUsername or DomainPassword, or as
         // DomainCredentials, but not both ways at once.
         if (DomainUsername != null || DomainPassword != null)
         {
            if (DomainCredentials != null)
            {
               throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Core_NewCustomizationSpec_DoWork_DomainCredentials", 
                                                                                       EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, 
                                                                                       (object) null, 
                                                                                       (System.Exception) null,
                                                                                       typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
                                                                                       ResourceHelper.ResourceService,
                                                                                       (string) null);
            }
         }

         // A Windows-only argument such as FullName selects the Windows set, so asking for OSType
         // Linux at the same time is rejected.
         if (ParameterSetName == (WINDOWS_PARAMETER_SET) && EvteTo.VimAutomation.Sdk.Util10.CommonUtil.ConvertEnumNameBased<EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType>(OSType) == EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType.Linux)
         {
            throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_NewCustomizationSpec_DoWork_WrongParameterSet", "OSType");
         }

        

         //RequiredNameWhenServerSide
         if (string.IsNullOrEmpty(Name) && _typeSpecified && Type == OSCustomizationSpecType.Persistent)
           throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_NewCustomizationSpec_DoWork_RequiredNameWhenServerSide", "Name");
      }
   }
}
