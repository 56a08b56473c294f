/*
 * Updates the name, full name, description and enabled state of one or more organizations on the
 * server, and writes each updated organization to the pipeline. Parameter validation first
 * requires that at least one of the four properties was supplied. DoWork then asks ShouldProcess
 * for each organization, using a message that lists the supplied values, and calls the
 * organization service with null for anything not given. Server and permission errors are reported
 * and the loop moves on, while other VimExceptions stop the cmdlet.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using AdminOrg = EvteTo.VimAutomation.Cloud.Interop.V1.AdminOrgInterop;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   /// <summary>
   /// Sets the organization name, full name, description, enabled status.
   /// 
   /// <para>Caller is expected to be able set org properties.</para>
   /// </summary>
   /// <remarks>
   ///    <para type="important"><i>System administrator rights are required to
   ///    run this commandlet.</i></para>
   ///    <para type="important"><i>If <b>Name<b> is given but not <b>FullName<i>
   ///    then <b>FullName<b> value will be the same as <b>Name<b> value.</i></para>
   /// </remarks>
   /// <example>
   ///    <code>Set-Org 1 -Name Org12</code>
   ///    <para>Set working organization name with Id 1 to Org12.</para>    
   /// </example>
   /// <example>
   ///    <code>Get-Org Org14 | Set-Org -FullName 'Org 14'</code>
   ///    <para> Pull organization name Org14 from vCloud and set organization full name to Org 14.</para>    
   /// </example>
   [Cmdlet(VerbsCommon.Set, "Org",
           SupportsShouldProcess = true,
           ConfirmImpact = ConfirmImpact.Medium)]
   [OutputType(new[] { typeof(Org), typeof(AdminOrg) })]
   public class SetOrg : CIBaseCmdlet
   {
      // Enabled is put on the skip list; whether it was supplied is recorded instead by its own
      // setter through _enabledSpecified.
      public SetOrg()
      {
         // initialize parameters only if they are inputted.
         _parameterBackupHelper.SetPropertySkipList(new string[] { "Enabled" });
      }

      [Parameter(Position = 0,
                 Mandatory = true,
                 ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof (Org))]
      [ViParameter(Mandatory = true)]
      public Org[] Org { get; set; }

      [Parameter]
      [ValidateNotNullOrEmpty]
      public string Name { get; set; }

      [Parameter]
      [ValidateNotNullOrEmpty]
      public string FullName { get; set; }
   
      // Only null is rejected here, so unlike Name and FullName an empty string passes validation
      // and reaches SetOrg as given.
      [Parameter]
      [ValidateNotNull]
      public string Description { get; set; }
   
      private bool _enabled;
      // A plain bool cannot tell an unsupplied Enabled from an explicit false, so this flag
      // records that the setter ran.
      private bool _enabledSpecified;

      [Parameter]
      public bool Enabled
      {
         get { return _enabled; }

         set
         {
            _enabled = value;
            // Set on every assignment, so -Enabled:$false counts as supplied.
            _enabledSpecified = true;
         }
      }

      [Parameter]
      [ObnArgumentTransformation(typeof (CIServer), Critical = true)]
      public CIServer[] Server { get; set; }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         // Each Org from the parameter or the pipeline becomes one entry in the list that DoWork
         // later iterates.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(Org);
         parameterName = "Org";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(CIClient client,
                                                  List<VIObjectCoreInterop> moList)
      {
         foreach (OrgInterop org in moList)
         {
            string shouldProcessMessage = BuildShouldProcessMessage();
            if (ShouldProcess("Organization " + org.Name, shouldProcessMessage))
            {
               OrgInterop setOrg = null;
               try
               {
                  // Null when Enabled was not supplied, otherwise its value. For example,
                  // -Enabled:$false gives false, not null.
                  bool? enabled = _enabledSpecified ? (bool?) _enabled : null;
                  setOrg = client.OrganizationService.SetOrg(org, Name, FullName, Description, enabled);
               }
               catch (VimException ex)
               {
                  // These two kinds go to the error service and the loop continues with the next
                  // organization. Any other VimException is rethrown and ends processing.
                  if (ex is CIServerException ||
                      ex is NoPermission)
                  {
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                  }
                  else
                  {
                     throw;
                  }
               }

               // Stays null when the call failed with a handled error, so nothing is written for
               // that organization.
               if (setOrg != null)
               {
                  WriteObject(setOrg);
               }
            }
         }

         return null;
      }

      private string BuildShouldProcessMessage()
      {
         // Appends one formatted entry per supplied property, each followed by a comma except
         // Enabled. For example, Name plus Description gives the prefix, the Name entry, a comma,
         // the Description entry and a comma.
         var message = new System.Text.StringBuilder(Strings.Core_SetOrg_DoWork_ChangingProperties);

         if (Name != null)
         {
            message.Append(string.Format(Strings.Core_SetOrg_DoWork_PropertiesChanged,
                 "Name",
                 Name));
            message.Append(',');
         }

         if (FullName != null)
         {
            message.Append(string.Format(Strings.Core_SetOrg_DoWork_PropertiesChanged,
                 "FullName",
                 FullName));
            message.Append(',');
         }

         if (Description != null)
         {
            message.Append(string.Format(Strings.Core_SetOrg_DoWork_PropertiesChanged,
                 "Description",
                 Description));
            message.Append(',');
         }

         if (_enabledSpecified)
         {
            message.Append(string.Format(Strings.Core_SetOrg_DoWork_PropertiesChanged,
                 "Enabled",
                 Enabled));
         }

         return message.ToString();
      }

      // Throws a terminating InvalidArgument when none of Name, FullName, Description or Enabled
      // was supplied, since Org alone gives nothing to change. Otherwise returns true.
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         //test if at least one property is specified
         if (Name == null &&
             FullName == null &&
             Description == null &&
             _enabledSpecified == false)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_SetOrg_TryValidateParameterList_OnProcessRecord_ParameterRequired",
                                                                                                     "Org"));
         }

         return true;
      }
   }
}
