/*
 * Imports a host profile from a file through the client's system management service and writes the
 * resulting object to the pipeline. The parameter properties only store values in backing fields.
 * Server feeds ConnectionListFromParameter, and DoWork reads the remaining fields. The file path
 * is resolved against the session's path state before the call, and the import runs only when
 * ShouldProcess approves. Failures are split: some exceptions are rethrown as terminating errors,
 * while others are reported as non-terminating errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using Util = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;
using UtilPs = EvteTo.VimAutomation.ViCore.Util10Ps.SharedParameterHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   [Cmdlet(VerbsData.Import, "VMHostProfile", ConfirmImpact = ConfirmImpact.Low, SupportsShouldProcess = true)]
   public class ImportVMHostProfile : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Cmdlet Parameters

      private VMHost _referenceHost;
      private string _filePath;
      private string _name;
      private string _description;
      private VIServer[] _server;

      [Parameter(Position = 0, Mandatory = true), ValidateNotNullOrEmpty]
      public string FilePath
      {
         get { return _filePath; }
         set { _filePath = value; }
      }

      [Parameter(Mandatory = true, Position = 1), ValidateNotNullOrEmpty]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Optional and pipeline-bindable, unlike FilePath and Name; it is converted to the interop
      /// type only at the moment DoWork makes the call.
      /// </summary>
      [Parameter(Position = 2, ValueFromPipeline = true), ValidateNotNullOrEmpty, ObnArgumentTransformation(typeof(VMHost))]
      public VMHost ReferenceHost
      {
         get { return _referenceHost; }
         set { _referenceHost = value; }
      }

      [Parameter, ValidateNotNullOrEmpty]
      public string Description
      {
         get { return _description; }
         set { _description = value; }
      }

      [Parameter(ValueFromPipeline = true), ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      public override List<EvteTo.VimAutomation.Sdk.Types.V1.VIConnection> ConnectionListFromParameter
      {
         // Passes the raw _server array, which is null when -Server is omitted, to the base helper
         // that builds the connection list.
         get { return GetConnectionListFromParameter(_server); }
      }

      #endregion

      protected override Type[] AffectedObjectTypes
      {
         // Returning null declares no affected object types for this cmdlet.
         get { return null; }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string actionName = Strings.Core_ImportVMHostProfile_DoWork_ActionCaption;
         // The confirmation text shows the path exactly as the user typed it, not the absolute
         // path that is actually imported.
         string actionDescription = string.Format(Strings.Core_ImportVMHostProfile_DoWork_ActionMessage, _filePath);

         // Under -WhatIf, ShouldProcess returns false, so nothing is imported and the empty list
         // below is still returned.
         if (ShouldProcess(actionDescription, actionDescription, actionName))
         {
            try
            {
               // The path is resolved against SessionState.Path, so a relative path such as
               // profile.prf refers to the PowerShell current location rather than the process
               // working directory.
               WriteObject(client.SystemManagementService.ImportVMHostProfile(UtilPs.GetAbsoluteFilePath(SessionState.Path, _filePath), _name, _description,
                  EvteTo.VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<VMHostInterop>(_referenceHost)));
            }
            catch (ManagedObjectNotFound e)
            {
               // A missing managed object does not stop the pipeline; it is reported and the
               // method returns normally.
               _messageHelper.WriteNonTerminatingError(e);
            }
            catch (DuplicateName)
            {
               // These three exception types are caught and rethrown unchanged, so they propagate
               // as they are instead of reaching the later catch clauses.
               throw;
            }
            catch (InvalidName)
            {
               throw;
            }
            catch (EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.RuntimeFault)
            {
               throw;
            }
            catch (IOException ioe)
            {
               // File-system failures become a terminating error through the SDK exception helper.
               throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError(ioe);
            }
            catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException viEx)
            {
               // Any other VimException is reported as non-terminating, so processing continues
               // with the next pipeline input.
               _messageHelper.WriteNonTerminatingError(viEx);
            }
         }

         // The result was already written directly, so there are no tasks to hand back.
         return new List<TaskInterop>();
      }
   }
}
