/*
 * Runs an SNMP test for each host SNMP object on the pipeline and writes each service result. The
 * objects go to the base cmdlet under "HostSnmp" and come back to DoWork as interop objects, which
 * the loop casts to VmHostSnmpInterop. A VimException for one object becomes a non-terminating
 * error and the loop goes on. Any other exception leaves DoWork.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;

   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;

   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

   [Cmdlet(VerbsDiagnostic.Test, "VMHostSnmp")]
   public class TestVmHostSnmp : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      private VmHostSnmp[] _hostSNMP;

      [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0)]
      public VmHostSnmp[] HostSnmp
      {
         get { return _hostSNMP; }
         set { _hostSNMP = value; }
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Reads through the property, which returns the same field the binder filled.
         moList = HostSnmp.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>();
         parameterName = "HostSnmp";
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         foreach (VmHostSnmpInterop vmHostSnmpInterop in moList)
         {
            try
            {
               WriteObject(client.SystemManagementService.TestVmHostSnmp(vmHostSnmpInterop));
            }
            catch (VimException vimException)
            {
               this._messageHelper.WriteNonTerminatingError(vimException);
            }
         }
         // Results were already written, so no tasks are returned.
         return new List<TaskInterop>();
      }
   }
}
