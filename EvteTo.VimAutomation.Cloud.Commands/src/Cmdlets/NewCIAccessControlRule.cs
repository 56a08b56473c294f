using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using Exceptions = EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;


namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   using Resources = EvteTo.VimAutomation.Cloud.Commands.Resources.Strings;
   /// <summary>
   /// <para type="synopsis">
   /// Add an access control rule providing a specified level of access to a specified entity for a user.
   /// </para>
   /// <para type="description">
   /// The New-CIAccessControlRule cmdlet constructs an access rule that can be used
   /// to provide an Organization user, group, or Organization the ability to
   /// access a rule controlled entity.
   /// </para>
   /// <para type="link">Set-CIAccessControlRule</para>
   /// <para type="link">Get-CIAccessControlRule</para>
   /// </summary>
   /// <example>
   /// <para>Get a vApp</para>
   /// <code>PS Cloud:\> $vApp = Get-CIVApp -Name 'vApp'</code>
   /// <para>Retrieve an Org based on Org name</para>
   /// <code>PS Cloud\> Get-CIOrg -Name 'orgName'</code>
   /// <para>Get a User from an Org</para>
   /// <code>PS Cloud:\> Get-CIUser -Name 'aUser' -Org $org</code>
   /// <para>Grant a user ReadOnly access to the vApp</para>
   /// <code>PS Cloud:\> New-CIAccessControlRule -Entity $vApp -User $user -AccessLevel ReadOnly</code>
   /// </example>
   /// <example>
   /// <para>Get a catalog</para>
   /// <code>PS Cloud:\> $catalog = Get-CIVApp -Name 'Catalog'</code>
   /// <para>Retrieve an Org by its id</para>
   /// <code>PS Cloud:\> Get-CIOrg -Id "967dae16-2a6a-4fd6-a02f-e6678b63cb8a"</code>
   /// <para>Get a User by its id</para>
   /// <code>PS Cloud:\> Get-CIOrgUser -Id "7f4171eb-d986-483d-900d-a1420ac82998"</code>
   /// <para>Grant a user FullControl to the catalog</para>
   /// <code>PS Cloud:\> New-CIAccessControlRule -Entity $catalog -User $user -AccessLevel FullControl</code>
   /// </example>
   /// <example>
   /// <para>Get a vApp</para>
   /// <code>PS Cloud:\> $vApp = Get-CIVApp -Id 'aefbda6c-83c5-4091-947c-4de6d3cd5015'</code>
   /// <para>Give all members of the Org read access to the vApp.</para>
   /// <code>PS Cloud:\> $vApp | New-CIAccessControlRule -AccessLevel ReadOnly -EveryoneInOrg</code>
   /// </example>
   [Cmdlet(VerbsCommon.New, "CIAccessControlRule", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High, DefaultParameterSetName = DefaultParamSet)]
   [OutputType(typeof(CIAccessControlRule))]
   public class NewCIAccessControlRule : CIBaseCmdlet
   {
      /// <summary>
      /// The name of the default parameter set.
      /// </summary>
      private const string DefaultParamSet = "Default";
      /// <summary>
      /// The name of the Everyone in Org parameter set.
      /// </summary>
      private const string EveryoneInOrgParamSet = "EveryoneInOrg";

      #region CmdletParameters

      /// <summary>
      /// <para type="description">
      /// An AccessLevel specifying what level of access is being
      /// added to the target Entity for the specified User.
      /// </para>
      /// </summary>
      [Parameter(Position = 0, Mandatory = true)]
      [ValidateSet("Read", "ReadWrite", "FullControl", IgnoreCase = true)]
      public AccessLevel AccessLevel 
      { 
         get; 
         set; 
      }
      /// <summary>
      /// <para type="description">
      /// Specifies the target of the rule.
      /// </para>
      /// </summary>
      [ObnArgumentTransformation(typeof(Catalog), typeof(CIVApp))]
      [Parameter(ValueFromPipeline=true)][ViParameter(Mandatory = true)]
      [Alias(new[] {"VApp", "Catalog"})]
      [ValidateNotNullOrEmpty]
      public AccessControlledEntity Entity
      {
         get; 
         set; 
      }
      /// <summary>
      /// <para type="description">
      /// The User or Org for whom to create an access control rule. 
      /// For User rule you can pipe a CiUser or CiGroup. For Org you must 
      /// pipe an Org. In addition, if you submit multiple entities and multiple users, the
      /// cmdlet resolves each entry from each collection.
      /// </para>
      /// </summary>
      [ObnArgumentTransformation(typeof(CIUser), typeof(Org))]
      [Parameter(Position = 1, ParameterSetName = DefaultParamSet)]
      [ViParameter(Mandatory = true, ParameterSetName = DefaultParamSet)]
      [ValidateNotNullOrEmpty]
      public CIObject User
      {
         get;
         set;
      }
      /// <summary>
      /// <para type="description">
      /// Creates an access control rule to the entire org (applicable to Org objects only).
      /// </para>
      /// </summary>
      [Parameter(ParameterSetName=EveryoneInOrgParamSet, Mandatory = true)]
      public SwitchParameter EveryoneInOrg
      {
         get;
         set;
      }
      /// <summary>
      /// <para type="description">
      /// The Server(s) on which to operate. 
      /// If the parameter is not specified the function will use the default Server(s).
      /// </para>
      /// </summary>
      [Parameter ()]
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server
      {
         get;
         set;
      }
      /// <summary>
      /// <para type="description">
      /// A switch to use when necessary to turn off confirmation messages.
      /// </para>
      /// </summary>
      [Parameter()]
      public SwitchParameter Force
      {
         get; 
         set;
      }
      #endregion

      #region Implementation of Cmdlet members

      /// <summary>
      /// Gets list of MOs and MO references from the cmdlet parameters.
      /// </summary>
      /// <param name="moList">
      /// Output parameter, filled with the retrieved MO list.
      /// </param>
      /// <param name="parameterName">
      /// Output parameter, contains name of the cmdlet parameter from which the MO list was resolved.
      /// </param>
      /// <param name="isServerParameterObnOnly">
      /// Output parameter, determines whether the Server parameter can be OBN only or not. 
      /// If the Server parameter has extra, not-OBN-able value, load balancing is disabled.
      /// </param>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The entity is the only object resolved, so the server is chosen by the entity and the
         // User is checked against that client in DoWork.
         moList = new VIObjectCoreInterop[] { MoHelper.ConvertToVersion<VIObjectCoreInterop>(Entity), };
         parameterName = "Entity";
         // True allows Server to be resolved by name only, so load balancing stays possible.
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Does the work for the cmdlet.
      /// </summary>
      /// <param name="client">
      /// Reference to the current client.
      /// </param>
      /// <param name="moList">
      /// List of retrieved MOs (retrieved from the cmdlet parameter list).
      /// </param>
      /// <returns>
      /// Output from the cmdlet.
      /// </returns>
      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         var accessControlledEntity = MoHelper.ConvertToVersion<AccessControlledEntityInterop>(Entity);
         var ciUserInterop = MoHelper.ConvertToVersion<CIObjectInterop>(User);
         // In the EveryoneInOrg set User is null and there is nothing to check; otherwise the user
         // must come from the same connection as the entity.
         if (ciUserInterop != null)
         {
            AssertSameClient(new[] { VIParameterSetNames.Entity, VIParameterSetNames.User }, client, new CIObjectInterop[] { ciUserInterop });
         }

         // An Org passed as User gets the same prompt text as -EveryoneInOrg, since the rule then
         // covers the whole organization.
         string confirmMessage = User == null || User is Org
            ? string.Format(Resources.Cloud_NewAccessControlRule_DoWork_ShouldProcessMessage_EveryonInOrg, Entity.Name, AccessLevel)
            : string.Format(Resources.Cloud_NewAccessControlRule_DoWork_ShouldProcessMessage_SingleUser, Entity.Name, AccessLevel, User.Name);

         // The prompt target is the server name, not the entity, and ConfirmImpact is High, so a
         // prompt appears by default unless -Confirm:$false is given; Force is passed to the
         // service, not to this prompt.
         if (ShouldProcess(client.ConnectivityService.ServerName, confirmMessage))
         {
            CIAccessControlRuleInterop result = null;
            if (ParameterSetName == DefaultParamSet)
            {
               result = client.AccessControlService.NewAccessControlRule(accessControlledEntity, AccessLevel, ciUserInterop, Force);

            }
            else if (ParameterSetName == EveryoneInOrgParamSet)
            {
               result = client.AccessControlService.NewOrgAccessControlRule(accessControlledEntity, AccessLevel, Force);
            }
            
            // A null result from the service writes nothing to the pipeline.
            if (result != null)
            {
               WriteObject(result);
            }
         }

         // The rule is written directly above, so no tasks are returned for the base class to wait
         // on.
         return null;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         base.TryValidateParameterListEx_OnProcessRecord();
         
         // User is typed as CIObject to accept users, groups and orgs from name transformation;
         // any other cloud object is rejected before DoWork runs.
         if (User != null && !(User is CIUser) && !(User is CIGroup) && !(User is Org))
         {
            throw new Exceptions.InvalidArgument("Cloud_NewCIAccessControlRule_TryValidateParametersListEx_OnProcessRecord_User",
                                                 Resources.Cloud_NewCIAccessControlRule_TryValidateParametersListEx_OnProcessRecord_User,
                                                 "User", null);
         }

         // Always true; an invalid User is reported by the throw above instead of by a false
         // return.
         return true;
      }
      #endregion
   }
}
