/*
 * Retrieves access control rules for cloud entities and users, optionally limited to a minimum
 * access level. Parameter validation drops any User item that is not a cloud user or org.
 * GetMoListFromCmdletParameter then merges Entity and User into one object list. The base cmdlet
 * hands that list to CreateWorker for each connection. The worker splits it back into entities and
 * users by runtime type, runs one rule query, and writes each returned rule as output, while the
 * cmdlet's own DoWork only throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using VimErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   using Util10 = EvteTo.VimAutomation.Sdk.Util10;
   #region GetCIAccessControlRule

   /// <summary>
   /// This cmdlet returns the AccessControl Rules information for a CI entity.
   /// If the type is specified all ACRs of that type are retrieved.
   /// Alternatively user or group ACRs can be retrieved. 
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "CIAccessControlRule", ConfirmImpact = ConfirmImpact.None)]
   [OutputType(typeof(CIAccessControlRule))]
   public class GetCIAccessControlRule : CIBaseCmdlet, ParallelConnectionExecutor
   {
      #region Ctor

      public GetCIAccessControlRule()
      {
         _parameterBackupHelper.SetPropertySkipList(new string[] { "AccessLevel" });
      }

      #endregion

      #region Cmdlet parameters

      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [Alias(new string[] { "VApp", "Catalog" })]
      [ObnArgumentTransformation(new Type[] { typeof(CIVApp), typeof(Catalog) },
         Critical = true)]
      public AccessControlledEntity[] Entity { get; set; }

      [Parameter]
      [ValidateSet("Read", "ReadWrite", "FullControl", IgnoreCase=true)]
      public AccessLevel AccessLevelAtLeast
      {
         get
         {
            return _accessLevel;
         }

         set
         {
            _accessLevel = value;
            _accessLevelSpecified = true;
         }
      }
      /// <summary>
      /// Set only by the AccessLevelAtLeast setter. The enum field alone cannot tell an unbound
      /// parameter from its default value, so CreateWorker uses this flag to pass null when the
      /// parameter was never given.
      /// </summary>
      private bool _accessLevelSpecified;
      private AccessLevel _accessLevel;
      
      [Parameter]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new Type[] { typeof(Org), typeof(CIUser) },
         Critical = true)]
      public CIObject[] User { get; set; }

      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(CIServer) },
         Critical = true)]
      public CIServer[] Server { get; set; }

      #endregion

      #region Parameter validation

      /// <summary>
      /// Keeps only the User items that are cloud users or orgs, reports an error through the error
      /// service for each other item, and writes the filtered array back to User. It returns false
      /// only when User was given and nothing survived. For example, three items with one invalid
      /// leave User with two items, one reported error and a true result, while a null User returns
      /// true unchanged.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         bool hasValidUsers = true;

         if (User != null)
         {
            var validUsers = new List<CIObject>();
            foreach (var user in User)
            {
               if (user is CIUserInterop || user is OrgInterop)
               {
                  validUsers.Add(user);
               }
               else
               {
                  VimException ex = ExceptionHelper.CreateClientSideException(
                     "Cloud_GetCIAccessControlRule_TryValidateParameterList_OnProcessRecord_InvalidUserType", 
                     VimErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, null);
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
               }
            }

            User = validUsers.ToArray();

            if (validUsers.Count == 0)
            {
               hasValidUsers = false;
            }
         }

         return hasValidUsers;
      }

      #endregion

      #region BaseCmdlet methods implementation

      /// <summary>
      /// Creates a list of Mo that will be passed to DoWork().
      /// </summary>
      protected override void GetMoListFromCmdletParameter(
         out IList<VIObjectCoreInterop> moList, out string parameterName,
         out bool isServerParameterObnOnly)
      {
         List<VIObjectCoreInterop> moResult = new List<VIObjectCoreInterop>();
         // moList stays null unless Entity or User contributes at least one object.
         moList = null;
         List<string> names = new List<string>();

         if (!Util10.CommonUtil.IsEmpty(Entity))
         {
            names.Add("Entity");
            moResult.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Entity));
         }

         if (!Util10.CommonUtil.IsEmpty(User))
         {
            names.Add("User");
            moResult.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(User));
         }

         if(moResult.Count > 0)
         {
            moList = moResult.ToArray();
         }

         // Lists the contributing parameters in order, for example "Entity,User" when both are
         // given, or an empty string when neither is.
         parameterName = string.Join(",", names.ToArray());
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// This will never be called because there is a custom ParamSet worker
      /// </summary>
      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetCIAccessControlWorker class");
      }
      #endregion

      #region ParallelConnectionExecutor implementation

      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // Downcasts the merged list to cloud objects and hands the level over as a nullable,
         // which is null when AccessLevelAtLeast was not set.
         return new GetCIAccessControlRuleWorker(outputSink, connectionId, 
            Util10.CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(moList),
            _accessLevelSpecified ? (AccessLevel?)_accessLevel : null);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
      #endregion

      #region GetCIAccessControlRuleWorker

      /// <summary>
      /// Builds the AccessControlRules query and uses HasAccessControlRules service to get the result.
      /// </summary>
      public class GetCIAccessControlRuleWorker : CICmdletWorker
      {
         public GetCIAccessControlRuleWorker(
            ThreadSafeList sink,
            string connectionId,
            List<CIObjectCoreInterop> moList,
            AccessLevel? accessLevel) : base(sink, connectionId, moList)
         {
            _accessLevel = accessLevel;

            var entity = new List<AccessControlledEntityInterop>();
            var user = new List<CIObjectInterop>();
            if (!Util10.CommonUtil.IsEmpty(moList))
            {
               foreach (var mo in moList)
               {
                  // Entity types are tested first, so an object matching both checks counts as an
                  // entity; objects matching neither check are dropped without an error.
                  if (mo is AccessControlledEntityInterop)
                  {
                     entity.Add(mo as AccessControlledEntityInterop);
                  }
                  else if (mo is OrgInterop || mo is CIUserInterop)
                  {
                     user.Add(mo as CIObjectInterop);
                  }
               }
            }

            _entity = entity.ToArray();
            _user = user.ToArray();
         }

         readonly AccessControlledEntityInterop[] _entity;
         readonly AccessLevel? _accessLevel;
         readonly CIObjectInterop[] _user;

         protected override List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
         {
            IEnumerable<CIAccessControlRuleInterop> ret = null;

            // In the AccessControl API AccessControlledEntities and Users are 2 different query filters
            ret = Client.AccessControlService.GetAccessControlRuleStream(_entity, _accessLevel, _user);

            // Each rule is written as the stream yields it, rather than after the whole result has
            // been collected.
            foreach (var accessControlRule in ret)
            {
               WriteOutput(accessControlRule);
            }

            // Returns null because this query writes its output directly and creates no tasks.
            return null;
         }
      }
      #endregion
   }
   #endregion
}
