/*
 * Lists user and group accounts from the system management service, either by name patterns (the
 * default set) or by ids within an optional domain. If neither the User nor the Group switch is
 * given, the cmdlet returns users by default. After all records have been processed, the cached
 * output is split into users and groups. Not-found errors are then reported for requested ids, and
 * for the domain when no ids were given.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Security.Cryptography.X509Certificates;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using IComparable = System.IComparable;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.PermissionManagement
{
   /// <summary>
   /// <para>
   /// The Get-VIAccount Cmdlet returns the users and groups in the system.</para>
   /// </summary>
   [Cmdlet(VerbsCommon.Get, Utils.NOUN_VI_ACCOUNT, DefaultParameterSetName = NAME_PARAMETER_SET)]
   public class GetVIAccount : BaseCmdlet
   {
      #region Constants

      /// <summary>
      /// Default parameter set.
      /// </summary>
      private const string NAME_PARAMETER_SET = "Name";
      /// <summary>
      /// Also used as the property name "Id" when looking up VIAccount.Id for not-found reporting.
      /// </summary>
      private const string ID_PARAMETER_SET = "Id";

      #endregion

      #region Private members
      /// <summary>
      /// Set through the Group switch. May later be defaulted by validation.
      /// </summary>
      bool _group = false;
      bool _user = false;
      private String[] _id = null;
      private String _domain = null;
      private String[] _name = null;
      private VIServer[] _server = null;

      #endregion
      #region Parameters
      [Parameter]
      public SwitchParameter Group
      {
         get
         {
            return _group;
         }

         set
         {
            _group = value;
         }
      }

      [Parameter]
      public SwitchParameter User
      {
         get
         {
            return _user;
         }

         set
         {
            _user = value;
         }
      }

      /// <summary>
      /// Ids are used only in the Id set, together with an optional Domain.
      /// </summary>
      [Parameter(ParameterSetName = ID_PARAMETER_SET, Position = 0)]
      public String[] Id
      {
         get
         {
            return _id;
         }

         set
         {
            _id = value;
         }
      }

      /// <summary>
      /// Domain belongs only to the Id set.
      /// </summary>
      [ViParameter]
      [Parameter(ParameterSetName = ID_PARAMETER_SET)]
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

      /// <summary>
      /// In the Name set, a null Name is replaced by "*" in DoWork.
      /// </summary>
      [Parameter(ParameterSetName = NAME_PARAMETER_SET, Position = 0)]
      public string[] Name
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
      /// The servers from which to retrieve the information.
      /// </summary>
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      [Parameter(ValueFromPipeline = true)]
      public VIServer[] Server
      {
         // Accepts servers from the pipeline.
         get { return _server; }
         set { _server = value; }
      }

      /// <summary>
      /// Gets the list of connections formed from the list of servers passed as a parameter.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }

      #endregion
      
      #region PS Cmdlet & BaseCmdlet method implementations

      protected override System.Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// If both switches are given, both stay true and users and groups are both queried.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // By default return users.
         if(!_group && !_user)
         {
            _user = true;
         }
         return true;
      }

      protected override List<TaskInterop> DoWork(Interop.V1.VIAutomation client, List<Interop.V1.VIObjectCoreInterop> moList)
      {
         if (ParameterSetName == NAME_PARAMETER_SET)
         {
            // With no Name, the "*" pattern requests every account of the selected kinds.
            WriteObject(client.SystemManagementService.GetVIAccount(Name ?? new[] { "*" }, _user, _group), true);
         }
         else
         {
            // Domain and ids are passed as given, and either may be null.
            WriteObject(client.SystemManagementService.GetVIAccount(_domain, _id, _user, _group), true);
         }
         // Returns null, because results are written directly.
         return null;
      }

      protected override void EndProcessingErrorHandled()
      {
         // Runs before the base EndProcessing, while the output cache still holds every written
         // account.
         ReportErrorIfNotFound();

         base.EndProcessingErrorHandled();
      }

      private void ReportErrorIfNotFound()
      {
         // Anything that is not a VIUserAccountInterop is counted as a group account.
         var userAccount = new List<VIAccountInterop>();
         var groupAccount = new List<VIAccountInterop>();
         // The cached values are cast to VIAccountInterop by the foreach.
         foreach (VIAccountInterop account in ((IDictionary<string, object>)_outputHelper.OutputCache).Values)
         {
            if (account is VIUserAccountInterop)
            {
               userAccount.Add(account);
            }
            else
            {
               groupAccount.Add(account);
            }
         }
         // Each selected kind is checked separately against the requested ids by their Id
         // property. In the Name set, _id is null.
         if (_user)
         {
            _outputHelper.ReportErrorIfNotFound(
               _id,
               typeof(VIAccount).GetProperty(ID_PARAMETER_SET),
               userAccount);
         }
         if (_group)
         {
            _outputHelper.ReportErrorIfNotFound(
               _id,
               typeof(VIAccount).GetProperty(ID_PARAMETER_SET),
               groupAccount);
         }
         var allAccount = new List<VIAccountInterop>();
         allAccount.AddRange(userAccount);
         allAccount.AddRange(groupAccount);
         // The domain check applies only when no ids were given. For example, -Domain X with no
         // matching output reports X as not found.
         if (!String.IsNullOrEmpty(_domain) && _id == null)
         {
            _outputHelper.ReportErrorIfNotFound(
               new[] { _domain },
               typeof(VIAccount).GetProperty("Domain"),
               allAccount);
         }
      }
      #endregion

   }
}
