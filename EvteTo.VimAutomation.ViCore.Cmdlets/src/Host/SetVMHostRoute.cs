/*
 * Applies the optional Destination, Gateway and PrefixLength values to each host route from the
 * pipeline, asking ShouldProcess for each route and writing the updated route objects straight to
 * the output. A VimException on one route becomes a non-terminating error and the remaining routes
 * still run; because output is written directly, DoWork returns an empty task list.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Net;
using VIErrorHandling = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// The Set-VMHostRoute cmdlet can be used to configure a host's routing table.
   /// </summary>
   [Cmdlet(VerbsCommon.Set, "VMHostRoute", SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.High)]
   public class SetVMHostRoute : BaseCmdlet
   {
      #region Fields

      private VMHostRoute[] _vmHostRoute;
      private IPAddress _destination;
      private IPAddress _gateway;
      /// <summary>
      /// Nullable so that an omitted PrefixLength stays null and is told apart from an explicit 0;
      /// Destination and Gateway likewise stay null when not given.
      /// </summary>
      private int? _prefixLength;

      #endregion

      #region Parameters

      /// <summary>
      /// Specifies the VMHostRoute object.
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 0, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [Alias("Route")]
      public VMHostRoute[] VMHostRoute
      {
         get { return _vmHostRoute; }
         set { _vmHostRoute = value; }
      }

      /// <summary>
      /// Specifies IP address
      /// </summary>
      [Parameter]
      public IPAddress Destination
      {
         get { return _destination; }
         set { _destination = value; }
      }

      /// <summary>
      /// Specifies IP address
      /// </summary>
      [Parameter]
      public IPAddress Gateway
      {
         get { return _gateway; }
         set { _gateway = value; }
      }

      /// <summary>
      /// Specifies the prefix length
      /// </summary>
      [Parameter]
      public int? PrefixLength
      {
         get { return _prefixLength; }
         set { _prefixLength = value; }
      }

      #endregion

      #region BaseCmdlet Overridden members
      
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHostRoute);
         parameterName = "VMHostRoute";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var actionCaption = Strings.Core_SetVMHostRoute_DoWork_ActionCaption;

         foreach (var item in moList)
         {
            // The message names the route's host by VMHostId, read through a cast to the public
            // VMHostRoute type, while the service call below casts the same item to
            // VMHostRouteInterop.
            var action = String.Format(Strings.Core_SetVMHostRoute_DoWork_ActionMessage, ((VMHostRoute)item).VMHostId);

            if (ShouldProcess(action, action, actionCaption))
            {
               try
               {
                  // Each optional parameter is passed as bound, nulls included; WriteObject with
                  // true enumerates a returned collection, so each route is written as its own
                  // pipeline object.
                  WriteObject(client.SystemManagementService.SetVMHostRoute((VMHostRouteInterop)item,
                     Destination, Gateway, PrefixLength), true);
               }
               catch (VIErrorHandling.VimException.VimException exception)
               {
                  _messageHelper.WriteNonTerminatingError(exception);
               }
            }
         }

         // An empty list rather than null: no tasks are tracked, because results were already
         // written to the pipeline.
         return new List<TaskInterop>();
      }

      #endregion
   }
}
