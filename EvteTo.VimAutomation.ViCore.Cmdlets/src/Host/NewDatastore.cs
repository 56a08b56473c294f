/*
 * Creates one datastore per host, either NFS or VMFS depending on which parameter set PowerShell
 * bound. GetMoListFromCmdletParameter turns the VMHost array into the managed-object list under
 * the name "Host". DoWork then downcasts that list back to host interop objects and loops over it.
 * In the VMFS set, each host first has the optional file-system version and the block size checked
 * against it. A failed check goes to the error service and that host is skipped, before any
 * confirmation prompt. Each datastore that is created is written to the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using Util = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;
using UtilPs = EvteTo.VimAutomation.ViCore.Util10Ps.SharedParameterHelper;



namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   [Cmdlet(VerbsCommon.New, "Datastore", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class NewDatastore : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      /// <summary>
      /// These values must equal the ParameterSetName literals in the attributes below, because
      /// DoWork compares ParameterSetName against these constants to choose the storage call.
      /// </summary>
      private const string NFS_PARAMETER_SET = "NFS";
      private const string VMFS_PARAMETER_SET = "VMFS";

      #region Cmdlet Parameters

      private string _name;
      private string _path;
      private string _nfsHost;
      /// <summary>
      /// When -BlockSizeMB is not given, a 1 MB block size is used, and it is still checked against
      /// every host.
      /// </summary>
      private int _blockSizeMb = 1;
      /// <summary>
      /// Stored as a bool behind a SwitchParameter property; the implicit conversions between the
      /// two types let the getter and setter work without casts.
      /// </summary>
      private bool _readOnly = false;
      private string _fileSystemVersion;
      private SwitchParameter _nfs;
      private SwitchParameter _vmfs;
      private VIServer[] _server;

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      [ViParameter(Mandatory = true)]
      [Alias("Host")]
      [Parameter(ValueFromPipeline = true, Position = 0), ValidateNotNullOrEmpty]
      [VmHostContextParameter, ProviderContext]
      [Obsolete("This parameter no longer accepts multiple values.")]
      [ObnArgumentTransformation(typeof(VMHost))]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set
         {
            // More than one host only raises the obsolete warning; the array is still stored and
            // DoWork loops over every element.
            if (value != null && value.Length > 1)
            {
               RegisterObsoleteWarning(string.Format(Strings.Core_PassingMultipleValues_Obsolete, "VMHost", "New-Datastore"), true);
            }

            _vmHost = value;
         }
      }

      /// <summary>
      /// Declared after the property that uses it and initialised to a framework default array, so
      /// _vmHost is not left null when -VMHost is not bound.
      /// </summary>
      private VMHost[] _vmHost = Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;

      [ValidateNotNullOrEmpty]
      [Parameter(Mandatory = true, Position = 1)]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Path is mandatory in both parameter sets; in the NFS set it is passed along with NfsHost.
      /// </summary>
      [Parameter(ParameterSetName = "VMFS", Mandatory = true), ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = "NFS", Mandatory = true)]
      public string Path
      {
         get { return _path; }
         set { _path = value; }
      }

      [Parameter(ParameterSetName = "NFS")]
      public SwitchParameter Nfs
      {
         get { return _nfs; }
         set { _nfs = value; }
      }

      [Parameter(ParameterSetName = "NFS", Mandatory = true), ValidateNotNullOrEmpty]
      public string NfsHost
      {
         get { return _nfsHost; }
         set { _nfsHost = value; }
      }

      [Parameter(ParameterSetName = "NFS")]
      public SwitchParameter ReadOnly
      {
         get { return _readOnly; }
         set { _readOnly = value; }
      }

      [Parameter(ParameterSetName = "VMFS")]
      public SwitchParameter Vmfs
      {
         get { return _vmfs; }
         set { _vmfs = value; }
      }

      [Parameter(ParameterSetName = "VMFS")]
      public int BlockSizeMB
      {
         get { return _blockSizeMb; }
         set { _blockSizeMb = value; }
      }

      [Parameter(ParameterSetName = "VMFS")]
      public string FileSystemVersion
      {
         get { return _fileSystemVersion; }
         set { _fileSystemVersion = value; }
      }
      #endregion

      protected override Type[] AffectedObjectTypes
      {
         // Declares VMHost as the only affected object type.
         get { return new Type[1] { typeof(VMHost) }; }
      }

      public NewDatastore()
      {
         _opName = Strings.Core_NewDatastore_OperationName;
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The host array becomes the managed-object list that the base class later hands to
         // DoWork; "Host" matches the parameter's alias.
         moList = EvteTo.VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost);
         parameterName = "Host";
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // Casts each element back to VMHostInterop so that the host-specific checks and storage
         // calls below can use it.
         List<VMHostInterop> vmHostList = EvteTo.VimAutomation.Sdk.Util10.CommonUtil.DowncastList<VIObjectCoreInterop, VMHostInterop>(moList);
         string actionCaption = Strings.Core_NewDatastore_DoWork_ActionCaption;
         Version vmfsVersion;

         foreach (VMHostInterop currentVMHost in vmHostList)
         {
            // Reset for each host, so the NFS set and VMFS calls without -FileSystemVersion pass
            // null rather than a value left over from an earlier host.
            vmfsVersion = null;

            if (ParameterSetName == VMFS_PARAMETER_SET)
            {
               // check the file system version only if one is provisioned by the user
               if (!string.IsNullOrEmpty(FileSystemVersion))
               {
                  // For example, "5" becomes version 5.0, while "5.1" is not an integer and
                  // becomes null, and that null is what the support check and creation call
                  // receive.
                  vmfsVersion = GetVmfsVersionFromString(FileSystemVersion);

                  try
                  {
                     Util.AssertVmfsVersionIsSupportedByHost(vmfsVersion, currentVMHost);
                  }
                  catch (EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument e)
                  {
                     var servicesDispatcher = EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService;
                     // Skipping here means this host gets neither a ShouldProcess prompt nor a
                     // datastore, while later hosts are still processed.
                     servicesDispatcher.ErrorService.ProcessError(e);
                     // no exception is thrown if the cmdlet is user interactive
                     // just continue and don't do anything for this host
                     continue;
                  }
               }

               try
               {
                  // Runs for every host in the VMFS set, including the default size of 1 when
                  // -BlockSizeMB was omitted.
                  Util.AssertBlockSizeIsSupportedByHost(_blockSizeMb, currentVMHost);
               }
               catch (EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument e)
               {
                  EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                  // no exception is thrown if the cmdlet is user interactive
                  // just continue and don't do anything for this host
                  continue;
               }
            }

            // The message is built per host, so confirmation and -WhatIf output name each host
            // separately.
            string actionMessage = string.Format(Strings.Core_NewDatastore_DoWork_ActionMessage, _opName, currentVMHost.Name);

            if (ShouldProcess(actionMessage, actionMessage, actionCaption))
            {
               DatastoreInterop datastore = null;

               if (ParameterSetName == NFS_PARAMETER_SET)
               {
                  // NFS creation uses the remote host, the export path and the read-only flag; the
                  // VMFS arguments are not used.
                  datastore = client.StorageService.NewNfsDatastore(currentVMHost, _name, _nfsHost, _path, _readOnly);
               }
               else if (ParameterSetName == VMFS_PARAMETER_SET)
               {
                  // vmfsVersion is null here unless a parsable -FileSystemVersion was given and
                  // passed the host check.
                  datastore = client.StorageService.NewVmfsDatastore(currentVMHost, _name, _path, _blockSizeMb, vmfsVersion);
               }

               WriteObject(datastore);
            }
         }

         return new List<TaskInterop>();
      }
      
      /// <summary>
      /// Accepts only a plain integer and makes it a major version with minor 0: " 6 " gives 6.0
      /// because int.TryParse allows surrounding white space, and "VMFS6" gives null. A negative
      /// number such as "-3" parses but makes the Version constructor throw
      /// ArgumentOutOfRangeException.
      /// </summary>
      private static Version GetVmfsVersionFromString(string fileSystemVersion)
      {
         Version vmfsVersion;
         int majorVersion;

         if (int.TryParse(fileSystemVersion, out majorVersion))
         {
            vmfsVersion = new Version(majorVersion, 0);
         }
         else
         {
            vmfsVersion = null;
         }

         return vmfsVersion;
      }
   }
}
