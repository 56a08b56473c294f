/*
 * Creates a datastore cluster under a given folder or datacenter by calling the client's storage
 * service, and writes the new cluster to the pipeline. The overrides give the base cmdlet its
 * connections from Server and its object list from the single Location container. DoWork then
 * builds a confirmation message from the container's type and name and creates the cluster only if
 * the user confirms. No tasks are returned, because the result is written out directly.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using vSphere_Out = EvteTo.VimAutomation.Sdk.Interop.V1;
using vSphere = EvteTo.VimAutomation.Sdk.Types.V1;
using Inventory = EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Creates a EvteTo datastore cluster. 
   /// A datastore cluster is a collection of datastores with shared resources and a shared management interface.
   /// </summary>
   [Cmdlet(
      VerbsCommon.New, 
      Utils.NOUN_DATASTORECLUSTER,
      ConfirmImpact = ConfirmImpact.Low,
      SupportsShouldProcess = true
   )]
   public class NewDatastoreCluster : BaseCmdlet 
   {
      #region Parameters

      /// <summary>
      /// Name of the new cluster, passed unchanged to the storage service.
      /// </summary>
      [Parameter(Mandatory = true, Position = 0)]
      [ValidateNotNullOrEmpty]
      public string Name { get; set; }

      /// <summary>
      /// Parent folder or datacenter of the new datastore cluster.
      /// </summary>
      [ObnArgumentTransformationAttribute(typeof(Inventory.Datacenter),
                                          typeof(Inventory.Folder))]
      [Parameter(ValueFromPipeline = true)]
      [ProviderContext(AcceptableType = typeof(Inventory.Folder))]
      [ProviderContext(AcceptableType = typeof(Inventory.Datacenter))]
      [ViParameter(Mandatory = true)]
      public Inventory.VIContainer Location
      {
         get
         {
            return _location;
         }
         set
         {
            _location = value;
         }
      }
      /// <summary>
      /// Starts as DefaultContainerValue.Instance rather than null, so the getter and
      /// GetMoListFromCmdletParameter always have an object to work with.
      /// </summary>
      private Inventory.VIContainer _location = DefaultContainerValue.Instance;

      /// <summary>
      /// Servers to connect to when the inputted object is Obn-only
      /// </summary>
      [ObnArgumentTransformationAttribute(typeof(VIServer), Critical = true)]
      [Parameter]
      public VIServer[] Server { get; set; }

      /// <summary>
      /// Connections are built from the Server parameter by the base helper.
      /// </summary>
      public override List<vSphere.VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }

      /// <summary>
      /// Collects the VIObject instances from the cmdlet parameters and adds them
      /// in a single list.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<vSphere_Out.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The list holds exactly one entry: the location converted to its interop form.
         moList = new List<vSphere_Out.VIObjectCoreInterop>();
         moList.Add(MoHelper.ConvertToVersion<vSphere_Out.VIObjectCoreInterop>(_location));
         parameterName = "Location";
         // Marks the Server parameter as Obn-only for this object list, matching how Server is
         // described above.
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Types of the objects being modified by the cmdlet (needed by the Undo
      /// cmdlets)
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         // No affected object types are declared, so null is returned.
         get { return null; }
      }

      #endregion
      
      #region Execute cmdlet body

      /// <summary>
      /// moList is not read here. The cluster is created from _location and Name directly.
      /// </summary>
      protected override List<TaskInterop> DoWork(Interop.V1.VIAutomation client, List<Interop.V1.VIObjectCoreInterop> moList)
      { 
         // Builds a readable label by stripping "Impl" from the runtime type name. For example, a
         // FolderImpl named "Storage" yields "Folder 'Storage'".
         string location = String.Format(
            "{0} '{1}'",
            _location.GetType().Name.Replace("Impl",""),
            _location.Name);
         string target = String.Format(
            Cmdlets.Resources.Strings.Core_NewDatastoreCluster_DoWork_ActionMessage,
            Name,
            location);
         string actionCaption = Cmdlets.Resources.Strings.Core_NewDatastoreCluster_DoWork_ActionCaption;

         // The same text is used as both the description and the warning. If the user declines,
         // for example with -WhatIf, nothing is created.
         if (base.ShouldProcess(target, target, actionCaption)) {
            DatastoreCluster res = client.StorageService.NewDatastoreCluster(
               Name,
               _location);

            // Only a non-null result is written to the pipeline.
            if (res != null) {
               WriteObject(res);
            }
         }
         // Returns null instead of a task list, because the new cluster has already been written
         // out.
         return null;
      }

      #endregion
   }   
}
