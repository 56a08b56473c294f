/*
 * Implements the Remove-StatInterval cmdlet, which deletes statistics intervals through the
 * RuntimeDataService of the client passed to DoWork. Interval supplies the object list. Server
 * also accepts pipeline input, at position 1, and ConnectionListFromParameter turns it into the
 * connection list. DoWork confirms each interval by name and reports failures as non-terminating
 * errors, so the remaining intervals are still processed.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Stat;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1.Stat;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

   /// <summary>
   /// This cmdlet removes a stat interval.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "StatInterval", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveStatsInterval : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      private EvteTo.VimAutomation.ViCore.Types.V1.Stat.StatInterval[] _interval;
      private EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] _server;

      #region CmdletParameters

      /// <summary>
      /// Made mandatory both on the PowerShell Parameter attribute and through ViParameter.
      /// </summary>
      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty()]
      [ObnArgumentTransformation(new Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Stat.StatInterval) })]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory=true)]
      public EvteTo.VimAutomation.ViCore.Types.V1.Stat.StatInterval[] Interval
      {
         get
         {
            return _interval;
         }
         set
         {
            _interval = value;
         }
      }

      /// <summary>
      /// Also takes pipeline input, so a piped object binds to Interval or Server depending on its
      /// type.
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 1)]
      [ValidateNotNullOrEmpty()]
      [ObnArgumentTransformation(new Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.VIServer) },
         Critical = true)]
      public EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      #endregion CmdletParameters

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_interval);
         parameterName = "Interval";
         // isServerParameterObnOnly is false here, unlike RemoveFolder.
         isServerParameterObnOnly = false;
      } 
      
      protected override System.Type[] AffectedObjectTypes
      {
         // Returns null, declaring no affected object types.
         get { return null; }
      }

      #region Connection Dispatching

      /// <summary>
      /// Gets the connections given by the Server parameter.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            // Stays null when -Server was not given, and the property then returns that null.
            List<VIConnection> connections = null;
            if (_server != null)
            {
               // The identity delegate relies on VIServer being assignable to VIConnection. The
               // list keeps the order and length of _server, so two servers give two connections.
               connections = new List<VIConnection>(
                  Array.ConvertAll<EvteTo.VimAutomation.ViCore.Types.V1.VIServer, VIConnection>(
                     _server,
                     delegate(EvteTo.VimAutomation.ViCore.Types.V1.VIServer input) { return input; }));
            }

            return connections;
         }
      }

      #endregion Connection Dispatching

      /// <summary>
      /// Removes a set of stats intervals from the server.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Each element is cast to StatIntervalInterop, so an element of any other type throws
         // InvalidCastException.
         foreach (StatIntervalInterop item in moList)
         {
            string actionMessage = string.Format(Strings.Core_RemoveStatsInterval_DoWork_ActionMessage, item.Name);

            // The single-argument ShouldProcess uses the formatted message as the target text.
            if (ShouldProcess(actionMessage))
            {
               try
               {
                  // Uses the client passed in, unlike RemoveOSCustomizationSpec, which calls the
                  // shared service factory.
                  client.RuntimeDataService.RemoveStatsInterval(item);
               }
               catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException vimEx)
               {
                  // The error is written and the loop continues with the next interval.
                  _messageHelper.WriteNonTerminatingError(vimEx);
               }
               catch (Exception ex)
               {
                  // Any other exception is reported with the client's connection id.
                  MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
               }
            }
         }

         // Returns null, not an empty list, however many intervals were removed.
         return null;
      }
   }
}
