using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para type="synopsis">Removes a host profile.</para>
   /// <para type="description">The Remove-VMHostProfile cmdlet removes a host profile that
   /// is attached to a vSphere inventory object, such as a host or cluster, or a host
   /// profile that is on the vCenter Server system. If a host profile is on the vCenter
   /// Server system, the profile needs to be detached from the vSphere inventory object
   /// prior to the removal.</para>
   /// </summary>
   /// <example>
   ///   <code>C:\PS>Remove-VMHostProfile -Entity Host1</code>
   ///   <para>This example removes the host profile attached to a host named Host1.</para>
   /// </example>
   [Cmdlet(VerbsCommon.Remove, "VMHostProfile", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
   public class RemoveVMHostProfile : BaseCmdlet
   {
      #region Fields

      private const string ProfileParameterSet = "ProfileParameterSet";
      private const string EntityParameterSet = "EntityParameterSet";
      private VMHostProfile[] _profile;
      private InventoryItem[] _entity;
      private VIServer[] _server;

      #endregion

      #region Public properties

      /// <summary>
      /// <para type="description">The host profile object you want to remove.</para>
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 0, ParameterSetName = ProfileParameterSet)]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VMHostProfile))]
      public VMHostProfile[] Profile
      {
         get { return _profile; }
         set { _profile = value; }
      }

      /// <summary>
      /// <para type="description">The host or cluster profile you want to delete.
      /// When you delete a host profile, the profile is disassociated from its entity.</para>
      /// </summary>
      [Parameter(ValueFromPipeline = true, ParameterSetName = EntityParameterSet)]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VMHost), typeof(Cluster))]
      public InventoryItem[] Entity
      {
         get { return _entity; }
         set { _entity = value; }
      }


      /// <summary>
      /// <para type="description">
      /// A list of vCenter server systems.
      /// This parameter is optional. If not specified the function uses the default servers.
      /// </para>
      /// </summary>
      [Parameter(Position = 0, ParameterSetName = EntityParameterSet)]
      [Parameter(Position = 1, ParameterSetName = ProfileParameterSet)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      public override List<Sdk.Types.V1.VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(_server); }
      }

      #endregion

      #region Constructor

      public RemoveVMHostProfile()
      {
         _opName = Strings.Core_RemoveVMHostProfile_Ctor_OperationName;
      }

      #endregion

      #region Protected methods

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         // Profile is checked before Entity. The two belong to separate parameter sets, so only
         // one of them is bound on a given call.
         if (Profile != null)
         {
            parameterName = "Profile";
            // Profiles are converted to the interop type so that DoWork can downcast them back to
            // VMHostProfileInterop.
            moList = Sdk.Util10.MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_profile);
         }
         else if (Entity != null)
         {
            parameterName = "Entity";
            moList = Sdk.Util10.MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_entity);
         }
         else
         {
            // If neither parameter is bound, the name is empty and the list is null. DoWork must
            // therefore accept a null moList.
            parameterName = String.Empty;
            moList = null;
         }

         // This is true here but false in Restart-VMHostService, where services are taken only
         // from pipeline objects.
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string actionCaption = Strings.Core_RemoveVMHostProfile_DoWork_ActionCaption;

         // This branch choice must match the one in GetMoListFromCmdletParameter. The downcast
         // target differs for each set, so a mismatch would break the cast.
         if (Profile != null)
         {
            // NullToDefault is applied before the downcast, covering the null moList that
            // GetMoListFromCmdletParameter can produce.
            var viProfiles = Sdk.Util10.CommonUtil.DowncastList<VIObjectCoreInterop, VMHostProfileInterop>(Sdk.Util10.CommonUtil.NullToDefault(moList));
            foreach (var profile in viProfiles)
            {
               string actionMessage = string.Format(Strings.Core_RemoveVMHostProfile_DoWork_ActionMessage_Profile, _opName, profile.Name);

               // Confirmation is asked per profile. Declining one skips only that profile, and the
               // loop continues.
               if (ShouldProcess(actionMessage, actionMessage, actionCaption))
               {
                  try
                  {
                     client.SystemManagementService.RemoveVMHostProfile(profile);
                  }
                  catch (VimException e)
                  {
                     // Only VimException is caught, so a failed removal does not stop the rest.
                     // Any other exception type ends the loop.
                     _messageHelper.WriteNonTerminatingError(e);
                  }
               }
            }
         }
         else
         {
            var entities = Sdk.Util10.CommonUtil.DowncastList<VIObjectCoreInterop, VIObjectInterop>(Sdk.Util10.CommonUtil.NullToDefault(moList));
            foreach (var entity in entities)
            {
               string actionMessage = string.Format(Strings.Core_RemoveVMHostProfile_DoWork_ActionMessage_Entity, _opName, entity.Name);

               if (ShouldProcess(actionMessage, actionMessage, actionCaption))
               {
                  try
                  {
                     // Passing null as the profile detaches the entity from its profile. The
                     // profile itself stays on the server.
                     client.SystemManagementService.AssociateVMHostProfile(entity, null);
                  }
                  catch (VimException e)
                  {
                     // As in the Profile branch, a VimException is reported and the next entity is
                     // still processed.
                     _messageHelper.WriteNonTerminatingError(e);
                  }
               }
            }
         }

         // The work is done inside the loop above, so the list is empty and no task objects are
         // handed back.
         return new List<TaskInterop>();
      }

      #endregion
   }
}
