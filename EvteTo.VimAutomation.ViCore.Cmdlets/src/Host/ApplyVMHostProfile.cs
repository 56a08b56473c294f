using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para type="synopsis">Executes tasks that customize the configuration of a host according to the values stored in a host profile.</para>
   /// <para type="description">The Apply-VMHostProfile cmdlet applies a host profile to the specified ESX system. You can set policies and parameters to customize the execution of a host profile. 
   /// Executing tasks include transferring a host configuration profile from the vCenter Server to a specified standalone host or each host in a cluster, and checking and enforcing the compliance of a host with a host profile.
   /// Policies determine when and whether the execution task begins. The policies are met before the execution task begins. If not, the execution task is canceled. Parameters can be specified to perform dynamic user input.
   /// </para>
   /// </summary>
   /// <example>
   ///   <code>
   /// PS C:\ >$profile | Apply-VMHostProfile -Entity (Find-Cluster -Name "Cluster1") -Variable $null
   ///   </code>
   ///   <para>This command applies the host profile $profile to the hosts of the Cluster1 cluster.</para>
   /// </example>
   [Cmdlet("Apply", "VMHostProfile", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class ApplyVMHostProfile : ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Parameters

      private InventoryItem[] _entity;

      /// <summary>
      /// <para type="description">Specifies the ESXi host that the profile will be applied to. When specifying a cluster, all available hosts in the cluster will be used.</para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(VMHost), typeof(Cluster))]
      public InventoryItem[] Entity
      {
         get { return _entity; }
         set { _entity = value; }
      }

      private VMHostProfile _profile;
      /// <summary>
      /// Set only by the Profile setter, so it records that the caller supplied the parameter at
      /// all, even when the bound value was null; the validation step relies on that distinction.
      /// </summary>
      private bool _profileSpecified;

      /// <summary>
      /// <para type="description">Specifies the source host profile that is used to update the host(s).</para>
      /// </summary>
      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VMHostProfile), Critical = true)]
      public VMHostProfile Profile
      {
         get { return _profile; }
         set
         {
            _profile = value;
            _profileSpecified = true;
         }
      }

      private Hashtable _variable;

      /// <summary>
      /// <para type="description">Lists pairs of parameter names and values. 
      /// When a name-value pair is specified after the Apply-VMHostProfile cmdlet is run, the name parameter can be used as a placeholder in the profile for a value that will be supplied as the value of the value parameter. 
      /// If you pipe a hash table object to Apply-VMHostProfile -Variable, all the name-value pairs will be passed to the host profile.</para>
      /// </summary>
      [Parameter(ValueFromPipeline = true)]
      public Hashtable Variable
      {
         get { return _variable; }
         set { _variable = value; }
      }

      private bool _associateOnly;

      /// <summary>
      /// <para type="description">If set, then the passed in profile and Host will just be associated and not applied.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter AssociateOnly
      {
         get { return _associateOnly; }
         set { _associateOnly = value; }
      }

      private bool _applyOnly;

      /// <summary>
      /// <para type="description">Instructs vCenter to only update the host configuration with the latest Host Customizations information. 
      /// You can use this parameter if the host is updated with new network configuration information. 
      /// Some host customizations, such as IP address, are not saved in the host profile. This parameter facilitates in updating these host customizations without enforcing the host or the complete host profile and triggering a host Compliance to show as Noncompliant.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter ApplyOnly
      {
         get { return _applyOnly; }
         set { _applyOnly = value; }
      }

      private bool _runAsync;

      /// <summary>
      /// <para type="description">Runs the cmdlet asynchronously.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      private VIServer[] _server;

      /// <summary>
      /// <para type="description">Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the default servers. 
      /// For more information about default servers, see the description of the Connect-VIServer cmdlet.</para>
      /// </summary>
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      [Parameter]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      /// <summary>
      /// Passes the raw Server array through; a null array is handed to the helper unchanged.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter 
      { 
         get
         {
            return GetConnectionListFromParameter(_server);
         }
      }


      #region BaseCmdlet Overrides

      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      /// <summary>
      /// Null means this cmdlet declares no affected object types to the base class.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Runs per record before any work, so a failing combination stops that record with a binding
      /// error instead of starting tasks.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // ApplyOnly and AssociateOnly ask for opposite outcomes, so both together are rejected.
         if (_applyOnly && _associateOnly)
         {
            throw new ParameterBindingException(Strings.Core_ApplyVMHostProfile_TryValidateParameterList_ParamCollision);
         }
         else if (!_profileSpecified && _associateOnly)
         {
            throw new ParameterBindingException(Strings.Core_ApplyVMHostProfile_TryValidateParameterList_ProfileNotSet);
         }

         // Entity rules beyond the two switches are checked in the shared helper.
         SharedParameterHelper.TryValidateVMHostProfileEntity(_entity);

         return true;
      }

        protected override void GetMoListFromCmdletParameter(
            out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
            out string parameterName,
            out bool isServerParameterObnOnly)
        {
            // Connections are resolved from Entity, and any server error is reported against that
            // parameter name.
            parameterName = "Entity";
            moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_entity).ToArray();
            // True tells the base class that Server only narrows how Entity names are looked up.
            isServerParameterObnOnly = true;
        }

        protected override List<TaskInterop> DoWork(
            VIAutomation client,
            List<VIObjectCoreInterop> moList)
        {
            var resultCol = new List<TaskInterop>();

            var actionCaption = Strings.Core_ApplyVMHostProfile_DoWork_ActionCaption;
            // Each entity is confirmed and processed on its own, so declining or failing one host
            // does not stop the rest.
            foreach (VIObjectInterop entity in moList)
            {               
                var actionMessage = string.Format(Strings.Core_ApplyVMHostProfile_DoWork_ActionMessage, entity.Name);
                if (ShouldProcess(actionMessage, actionMessage, actionCaption))
                {
                    // Remains null when the call throws, which keeps the failed entity out of the
                    // returned task list.
                    TaskInterop task = null;
                    try
                    {
                        // Checked per entity because each entity may belong to a different
                        // connection than the profile.
                        var profileParam = TryValidateVMHostProfileParam(entity);

                        if (_associateOnly)
                        {
                            task = client.SystemManagementService.AssociateVMHostProfileAsync(entity, profileParam);
                        }
                        else
                        {
                            // A cluster entity throws here, so only association accepts a cluster;
                            // applying needs a host.
                            var hostParam = TryGetVMHostParam(entity);

                            task = client.SystemManagementService.ApplyVMHostProfile(
                               hostParam, profileParam, _variable, _applyOnly, ShouldRunAsync);
                        }                        
                    }
                    catch (VimException vimException)
                    {
                       _messageHelper.WriteNonTerminatingError(vimException);
                    }
                    catch (Exception ex)
                    {
                        MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
                    }

                    // Only tasks that were created are returned to the base class for waiting or
                    // output.
                    if (task != null)
                    {
                        resultCol.Add(task);
                    }
                }
            }

            return resultCol;
        }

      #endregion

      #region Private Methods
      /// <summary>
      /// Rejects a profile from a different connection than the entity, because the call runs on
      /// the entity's client. A null profile skips the check and is converted as it is.
      /// </summary>
      private VMHostProfileInterop TryValidateVMHostProfileParam(VIObjectInterop entity)
      {
         if (_profile != null && _profile.Uid.GetConnectionDn() != entity.Client.ConnectionId)
         {
            throw ExceptionHelper.CreateClientSideException(
                "Core_ApplyVMHostProfile_TryValidateVMHostProfileParam_InvalidClient",
                Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                _profile, null, typeof(VimException), ResourceHelper.ResourceService, null,
                _profile.Name, entity.Name);
         }

         return MoHelper.ConvertToVersion<VMHostProfileInterop>(_profile);
      }

      /// <summary>
      /// Returns the entity as a host, throws for a cluster, and returns null for any other type.
      /// </summary>
      private static VMHostInterop TryGetVMHostParam(VIObjectInterop entity)
      {
         VMHostInterop result = null;

         if (entity is VMHostInterop)
         {
            result = (VMHostInterop) entity;
         }
         else if (entity is ClusterInterop)
         {
            throw ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_ApplyVMHostProfile_TryGetVMHostParam_InvalidEntityTypeCluster", "Entity", entity.GetType().Name);
         }

         return result;
      }
      #endregion

   }
}
