/*
 * Updates existing OS customization specs, either from explicitly passed parameters or by copying
 * values from an optional NewSpec. The base class resolves the Spec argument through
 * GetMoListFromCmdletParameter and runs the per-record validation (workgroup versus domain
 * settings, naming scheme versus prefix). It then calls DoWork with the resolved specs. For each
 * spec, DoWork takes every setting from its parameter first and falls back to NewSpec, skips specs
 * whose OS type conflicts with the parameter set or with NewSpec, and writes each spec the service
 * returns. Changing a non-persistent spec to Persistent is sent once per target server instead of
 * once through the dispatch client.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Types;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Util10;
using VimErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands {
   /// <summary>
   /// Linux is the default parameter set, so Windows-only parameters such as FullName or ChangeSID
   /// switch it to WindowsParameterSet. SupportsShouldProcess enables the ShouldProcess check in
   /// DoWork and with it -WhatIf and -Confirm.
   /// </summary>
   [Cmdlet(VerbsCommon.Set, "OSCustomizationSpec", DefaultParameterSetName = "Linux",
      SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class SetCustomizationSpec : CustomizationCmdletBase {
      /// <summary>
      /// Optional source spec whose properties fill in every setting the caller did not pass; when
      /// it is null those settings are sent as null.
      /// </summary>
      private OSCustomizationSpec _newSpec;
      private OSCustomizationSpec[] _spec;
      /// <summary>
      /// The *Specified flags tell an explicit false apart from an omitted switch. Without them,
      /// ChangeSID:$false could not override a true ChangeSid taken from NewSpec.
      /// </summary>
      private bool _changeSID;
      private bool _changeSIDSpecified;
      private bool _deleteAccounts;
      private bool _deleteAccountsSpecified;
      private string _fullName;
      private string _orgName;
      private VIServer[] _server;

      #region Cmdlet Parameters

      [Parameter(ParameterSetName = "WindowsParameterSet"), ValidateNotNullOrEmpty]
      public string FullName {
         get { return _fullName; }
         set { _fullName = value; }
      }

      [Parameter(ParameterSetName = "WindowsParameterSet"), ValidateNotNullOrEmpty]
      public string OrgName {
         get { return _orgName; }
         set { _orgName = value; }
      }

      [Parameter(ParameterSetName = "WindowsParameterSet")]
      public bool ChangeSID {
         get { return _changeSID; }
         // Recording that the value was given makes DoWork send it even when it is false;
         // otherwise NewSpec.ChangeSid is used.
         set {
            _changeSID = value;
            _changeSIDSpecified = true;
         }
      }

      [Parameter(ParameterSetName = "WindowsParameterSet")]
      public bool DeleteAccounts {
         get { return _deleteAccounts; }
         set {
            _deleteAccounts = value;
            _deleteAccountsSpecified = true;
         }
      }

      /// <summary>
      /// Mandatory through ViParameter rather than the Parameter attribute, and accepts pipeline
      /// input; the base class reads it through GetMoListFromCmdletParameter under the name "Spec".
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true), Alias(new string[] { "Spec" }),
        ValidateNotNullOrEmpty, ObnArgumentTransformation(typeof(OSCustomizationSpec)), ViParameter(Mandatory = true)]
      public OSCustomizationSpec[] OSCustomizationSpec {
         get { return _spec; }
         set { _spec = value; }
      }

      [Parameter, ValidateNotNullOrEmpty, ObnArgumentTransformation(typeof(OSCustomizationSpec))]
      public OSCustomizationSpec NewSpec {
         get { return _newSpec; }
         set { _newSpec = value; }
      }

      /// <summary>
      /// Belongs to both parameter sets. The setter also sets _typeSpecified, so Type reaches the
      /// service only when given and can trigger the per-server Persistent branch in DoWork.
      /// </summary>
      [Parameter(ParameterSetName = "Linux"), Parameter(ParameterSetName = "WindowsParameterSet"), ValidateNotNullOrEmpty]
      public OSCustomizationSpecType Type
      {
         get { return _type; }
         set { _type = value; _typeSpecified = true; }
      }

      [Parameter, ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server {
         get { return _server; }
         set { _server = value; }
      }
      #endregion

      /// <summary>
      /// Hands the Spec argument to the base class, converted to core interop objects, together
      /// with the parameter name to use in messages.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out String parameterName, out Boolean isServerParameterObnOnly) {
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(this.OSCustomizationSpec);
         parameterName = "Spec";
         isServerParameterObnOnly = true;
      }

      public SetCustomizationSpec() {
         _opName = ResourceHelper.ResourceService.GetString("Core_SetCustomizationSpec_Ctor_OperationName");
         // These are the two properties whose setters also set a *Specified flag, and both are
         // excluded from the parameter backup helper's property handling.
         _parameterBackupHelper.SetPropertySkipList("ChangeSID", "DeleteAccounts");
      }

      protected override ConnectionDispatchHelper CreateConnectionDispatchHelper(BaseCmdlet.WriteNonTerminatingErrorDelegate writeNonTerminatingErrorDelegate) {
         return new ConnectionDispatchHelper(writeNonTerminatingErrorDelegate, false);
      }

      protected override void TryValidateParameterList_OnBeginProcessing() {
         base.TryValidateParameterList_OnBeginProcessing();
         // Runs the base validation first, then the process-bitness check.
         Verify32bitProcess();
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord() {
         // A spec cannot carry both a workgroup and domain settings, so passing Workgroup together
         // with any of Domain, DomainCredentials, DomainUsername or DomainPassword throws before
         // any spec is touched.
         ValidateLicenseInfo();
         if (Workgroup != null) {
            if (Domain != null || DomainCredentials != null || DomainUsername != null || DomainPassword != null) {
               throw ExceptionHelper.CreateClientSideException("Core_SetCustomizationSpec_TryValidateParameterList_OnProcessRecord_ConflictingDomainAndWorkgroup",
                  VimErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, null, new object[0]);
            }
         }

            // checks, if NamingScheme is VM and NamingPrefix is not empty
         if (NamingScheme != null)
            {
                // throws if NamingPrefix is empty or NamingScheme is not VM
                if ((NamingScheme.ToLower() != NAMING_SCHEME_VM.ToLower()
                     && String.IsNullOrEmpty(NamingPrefix)))
                {
                    // The comparison ignores case. Any scheme other than VM needs a NamingPrefix,
                    // and VM must have none: "vm" without a prefix passes, "vm" with a prefix
                    // throws, and a non-VM scheme without a prefix throws.
                    throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                        ExceptionHelper.CreateClientSideException("Core_NewCustomizationSpec_DoWork_RequiredNamigPrefix",
                           VimErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, null, new object[0]));
                }
                // throws if NamingPrefix is present but NamingScheme is VM
                if ((NamingScheme.ToLower() == NAMING_SCHEME_VM.ToLower()
                     && !String.IsNullOrEmpty(NamingPrefix)))
                {
                    throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                      ExceptionHelper.CreateClientSideException("Core_NewCustomizationSpec_DoWork_NamigPrefixConflict",
                         VimErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, null, new object[0]));
                }
            }

         // Reached only when no check threw.
         return true;
      }

      /// <summary>
      /// Processes each resolved spec on its own, merging parameters with NewSpec values and
      /// sending one update per spec. Results go out through WriteObject, so the returned task list
      /// carries nothing.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList) {
         // Downcast the specs to client interop
         List<OSCustomizationSpecInterop> cSpecList = CommonUtil.DowncastList<VIObjectCoreInterop,OSCustomizationSpecInterop>(CommonUtil.NullToDefault(moList));
         // swith, if newSpec is NULL
         Boolean newSpecInactive = false;
         // Records whether NewSpec was given, which decides below whether the OS type comparison
         // with NewSpec runs.
         if (_newSpec == null) {
            newSpecInactive = true;
         }
         // get username and passwrod
         String userN, pass;
         // Gets the domain user name and password from the domain credential parameters. Each is
         // used below in place of the matching NewSpec value.
         this.GetDomainUsernameAndPasswrd(out userN, out pass);
         // convert NAmingScheme to proper enum
        System.Nullable<EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.NamingScheme> tmpNamingScheme;
        tmpNamingScheme = null;
        // The string is converted to the enum by name and stays null when not passed, so the later
        // ?? falls back to NewSpec.NamingScheme.
        if (NamingScheme != null)
           tmpNamingScheme = CommonUtil.ConvertEnumNameBased<NamingScheme>(NamingScheme);
         // Loop through each spec in list
         if (cSpecList != null) {
            // Each spec runs inside its own try, so an invalid or failing spec is reported and the
            // loop continues with the next one.
            foreach (OSCustomizationSpecInterop cSpec in cSpecList) {
               try {
                  // Set the new values
                  String tmpNewDomain = Domain ?? _newSpec?.Domain;
                  string tmpNewWorkgroup = Workgroup ?? _newSpec?.Workgroup;
                  String tmpNewUserN = userN ?? _newSpec?.DomainUsername;
                  String tmpNewPass = pass ?? _newSpec?.DomainPassword;

                  // change tmp Domain and Workgroup, based on passed values
                  if (Domain != null) {
                     // Domain and workgroup are exclusive. Passing Domain blanks the workgroup,
                     // and passing Workgroup blanks the domain and its credentials. Example:
                     // Workgroup "WG" with a NewSpec whose domain is "X" sends domain "", user "",
                     // password "" and workgroup "WG".
                     tmpNewWorkgroup = "";
                  } else if (Workgroup != null) {
                     tmpNewDomain = "";
                     // empty Credentials and UserPassword
                     tmpNewUserN = "";
                     tmpNewPass = "";
                  }

                  // check, if the Domain is set for a Windows spec without credentials.
                  if (!string.IsNullOrEmpty(Domain) && cSpec.OSType == EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType.Windows && DomainCredentials == null) {
                     // A Windows spec joining a domain without DomainCredentials needs both
                     // DomainUsername and DomainPassword. The exception is thrown inside the try,
                     // so the catch blocks report it per spec.
                     if (DomainUsername == null || DomainPassword == null) {
                        throw ExceptionHelper.CreateClientSideException("Core_NewCustomizationSpec_DoWork_DomainCredentials",
                           VimErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, null, new object[] { cSpec.Name });
                     }
                  }

                  // skip process, if required OSType = Linux and Parameterset is Windows
                  if (cSpec.OSType == EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType.Linux && ParameterSetName == WINDOWS_PARAMETER_SET) {
                     // A Linux spec cannot take Windows-only settings, so it is reported as a
                     // non-terminating error and skipped while the remaining specs continue.
                     _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException("Core_SetCustomizationSpec_DoWork_OsTypeParameterConflict",
                        VimErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, client?.ConnectionId,
                        new object[] { cSpec.OSType.ToString(), ParameterSetName == WINDOWS_PARAMETER_SET ? "Windows" : LINUX_PARAMETER_SET }));
                     continue;
                  }
                  // skip process, if the OSType of the spec and of the new spec differ
                  if (!newSpecInactive) {
                     // NewSpec can only supply values to a spec of the same OS type; a mismatch is
                     // reported and that spec is left unchanged.
                     if (cSpec.OSType != _newSpec.OSType) {
                        _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException("Core_SetCustomizationSpec_DoWork_OldAndNewSpecConflict",
                           VimErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, client?.ConnectionId,
                           new object[] { cSpec.Name }));
                        continue;
                     }
                  }
                  // Create confirmation message
                  String confirmMessage = String.Format(ResourceHelper.ResourceService.GetString("Core_SetCustomizationSpec_DoWork_ActionMessage"), _opName, cSpec.Name);
                  // if should process
                  if (ShouldProcess(confirmMessage, confirmMessage, ResourceHelper.ResourceService.GetString("Core_SetCustomizationSpec_DoWork_ActionCaption"))) {
                    // Call the server
                    if (_typeSpecified && this.Type == OSCustomizationSpecType.Persistent && cSpec.Type != OSCustomizationSpecType.Persistent) {
                       //Perform the non-default logic that is caused by the changed object
                       VIAutomation[] tmpClients = this.DefaultClientList;
                       // This branch runs only when Type was passed as Persistent and the spec is
                       // not already Persistent. The clients of the servers in Server replace the
                       // default client list, and each client gets its own update call.
                       if (this.Server != null) {
                          tmpClients = Array.ConvertAll<VIServer, VIAutomation>(this.Server, input => ((VIObjectCoreInterop)(VIServerInterop)input).Client);
                       }
                       // Every client produces one returned spec, so with two servers the pipeline
                       // receives two objects for a single input spec.
                       foreach (VIAutomation tmpClient in tmpClients) {
                          // The spec's Id and Uid select the target and its OSType is kept
                          // unchanged. Type, LicenseMode and LicenseMaxConnections are sent only
                          // when passed, without any NewSpec fallback, and the other values follow
                          // the parameter-then-NewSpec rule.
                          OSCustomizationSpecInterop tmpSpec = ViCoreServiceFactory.ViCoreService.SetCustomizationSpec(
                              cSpec.Id, Name,
                              _typeSpecified ? Type : default(OSCustomizationSpecType?),
                              AdminPassword ?? _newSpec?.AdminPassword,
                              _autoLogonCountSpecified ? _autoLogonCount : _newSpec?.AutoLogonCount,
                              _changeSIDSpecified ? _changeSID : _newSpec?.ChangeSid,
                              _deleteAccountsSpecified ? _deleteAccounts : _newSpec?.DeleteAccounts,
                              Description ?? _newSpec?.Description,
                              DnsServer ?? _newSpec?.DnsServer,
                              DnsSuffix ?? _newSpec?.DnsSuffix,
                              tmpNewDomain,
                              tmpNewUserN,
                              tmpNewPass,
                              FullName ?? _newSpec?.FullName,
                              GuiRunOnce ?? _newSpec?.GuiRunOnce,
                              NamingPrefix ?? _newSpec?.NamingPrefix,
                              tmpNamingScheme ?? _newSpec?.NamingScheme,
                              OrgName ?? _newSpec?.OrgName,
                              cSpec.OSType,
                              ProductKey ?? _newSpec?.ProductKey,
                              _timeZone ?? _newSpec?.TimeZone,
                              tmpNewWorkgroup,
                              cSpec.Uid,
                              _licenseModeSpecified ? LicenseMode : default(LicenseMode?),
                              _licenseMaxConnectionsSpecified ? LicenseMaxConnections : default(int?),
                              tmpClient
                          );

                          // Write out the new spec
                          WriteObject(tmpSpec);
                       }
                    } else {
                       //Default behavior
                       OSCustomizationSpecInterop tmpSpec = ViCoreServiceFactory.ViCoreService.SetCustomizationSpec(
                           cSpec.Id, Name,
                           _typeSpecified ? Type : default(OSCustomizationSpecType?),
                           AdminPassword ?? _newSpec?.AdminPassword,
                           _autoLogonCountSpecified ? _autoLogonCount : _newSpec?.AutoLogonCount,
                           _changeSIDSpecified ? _changeSID : _newSpec?.ChangeSid,
                           _deleteAccountsSpecified ? _deleteAccounts : _newSpec?.DeleteAccounts,
                           Description ?? _newSpec?.Description,
                           DnsServer ?? _newSpec?.DnsServer,
                           DnsSuffix ?? _newSpec?.DnsSuffix,
                           tmpNewDomain,
                           tmpNewUserN,
                           tmpNewPass,
                           FullName ?? _newSpec?.FullName,
                           GuiRunOnce ?? _newSpec?.GuiRunOnce,
                           NamingPrefix ?? _newSpec?.NamingPrefix,
                           tmpNamingScheme ?? _newSpec?.NamingScheme,
                           OrgName ?? _newSpec?.OrgName,
                           cSpec.OSType,
                           ProductKey ?? _newSpec?.ProductKey,
                           _timeZone ?? _newSpec?.TimeZone,
                           tmpNewWorkgroup,
                           cSpec.Uid,
                           _licenseModeSpecified ? LicenseMode : default(LicenseMode?),
                           _licenseMaxConnectionsSpecified ? LicenseMaxConnections : default(int?),
                           client
                       );

                       // Write out the new spec
                       WriteObject(tmpSpec);
                    }
                  }
               }
               catch (VimException vimException) {
                  // VIM exceptions, including the client-side ones thrown above, go to the error
                  // service instead of stopping the loop.
                  Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
               }
               catch (Exception exc) {
                  // Any other failure becomes a non-terminating error tied to the connection
                  // derived from the spec's Uid.
                  MessageHelper.WriteNonTerminatingError(exc, Sdk.Types.V1.DistinguishedName.GetConnectionDn(cSpec.Uid));
               }
            }
         }
         // destroy _newSpec
         if (newSpecInactive) {
            _newSpec = null; 
         }
         // Always empty; the updated specs were already written during the loop.
         return new List<TaskInterop>();
      }
   }
}
