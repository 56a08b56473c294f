using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;

using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Used to set the name of the specified datacenters.
   /// </summary>
   /// <example>
   ///   <code>PS C:\> Set-Datacenter -Datacenter "Datacenter.1" -Name "RenamedDatacenter" -Confirm:$false</code>
   /// </example>
   [Cmdlet("Set", "Datacenter", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Low)]
   public class SetDatacenter : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Parameters

      /// <summary>
      /// Specifies the datacenters to which the action applies.
      /// </summary>
      [ViParameter(Mandatory = true)]
      [ProviderContext(SearchUp = true)]
      [ObnArgumentTransformation(new Type[] { typeof(Datacenter) })]
      [Parameter(ValueFromPipeline = true, Position = 0)]
      public Datacenter[] Datacenter
      {
         get { return _datacenter; }
         set { _datacenter = value; }
      }
      /// <summary>
      /// The default stands in until the caller binds datacenters. The provider context can then
      /// fill it from the current location, searching up the path.
      /// </summary>
      Datacenter[] _datacenter = DefaultDatacenterValue.ArrayInstance;

      /// <summary>
      /// Specifies the new name of the target datacenters.
      /// </summary>
      [ValidateNotNull]
      [Parameter(Mandatory = true, Position = 1)]
      public string Name { get; set; }

      /// <summary>
      /// Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the
      /// default servers. For more information about default servers, see the description of Connect-VIServer.
      /// </summary>
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
      [Parameter]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      VIServer[] _server;

      /// <summary>
      /// Specifies whether the cmdlet runs as an asynchronous task.
      /// </summary>
      [Parameter(ParameterSetName = "SetDatacenterSet")]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }
      bool _runAsync;

      #endregion

      #region Cmdlet Implementation

      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The base class gets a fixed-size copy of the converted datacenters. Later changes to
         // the parameter array do not alter the list it works on.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(Datacenter).ToArray();
         parameterName = "Datacenter";
         // Only names passed for Datacenter are resolved against the Server parameter. Objects
         // passed directly keep their own connection.
         isServerParameterObnOnly = true;
      }

      protected override System.Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(Datacenter) }; }
      }

      public SetDatacenter()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_SetDatacenter_Ctor_OperationName");
      }

      protected override List<TaskInterop> DoWork(VimAutomation.ViCore.Interop.V1.VIAutomation client, List<VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         List<TaskInterop> result = new List<TaskInterop>();
         // Inside this scope, VimException is set as the terminating type for errors reported
         // through the callback. The scope is disposed before the result is returned, even when an
         // exception escapes.
         using (ErrorCallbackScope errorCallbackScope =
            new ErrorCallbackScope(
                        new StandardErrorCallback().SetTerminatingType(typeof(VimException))))
         {
            foreach (DatacenterInterop datacenter in moList)
            {
               // Each datacenter is confirmed separately. With -WhatIf or a declined prompt, that
               // datacenter adds nothing to the result.
               if (ShouldProcess("datacenter " + datacenter.Name, _opName))
               {
                  try
                  {
                     // The same Name is applied to every datacenter in the list. With RunAsync,
                     // the returned task is collected instead of being waited on.
                     result.Add(client.InventoryService.SetDatacenter(datacenter, this.Name, ShouldRunAsync));
                  }
                  catch (VimException e)
                  {
                     // A failure on one datacenter is reported and the loop moves on to the rest.
                     // Earlier results stay in the list.
                     _messageHelper.WriteNonTerminatingError(e);
                  }
               }
            }
         }
         return result;
      }

      #endregion
   }
}
