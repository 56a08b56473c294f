/*
 * Imports an OVF or OVA package from a local file onto a host, with an optional target container,
 * storage and disk format, and returns the import tasks. The Source setter resolves the PowerShell
 * path at binding time. TryValidateParameterListEx_OnProcessRecord then checks that the file
 * exists and has a supported extension, that Location and Datastore share the host's server, and
 * that the container's parent is valid. GetMoListFromCmdletParameter supplies the host, and DoWork
 * asks for confirmation and calls the vApp service. A disk-provisioning mismatch is rethrown as a
 * terminating VimException, while other failures become non-terminating errors.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.IO;
   using System.Linq;
   using System.Collections.Generic;
   using System.Management.Automation;

   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

   using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
   using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
   using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

   [Cmdlet(VerbsData.Import, "VApp", ConfirmImpact = ConfirmImpact.Low, SupportsShouldProcess=true)]
   public class ImportVApp : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      private string _name;
      private VIContainer _destination;
      private VMHost _vmHost;
      private StorageResource _datastore;
      private bool _runAsync;
      private SwitchParameter _force;
      private string _source;
      /// <summary>
      /// Nullable so that an unset format reaches the service as null; Thick is only what the
      /// getter reports when no value was given.
      /// </summary>
      private VirtualDiskStorageFormat? _diskStorageFormat;
      private VIServer[] _server;

      [ValidateNotNullOrEmpty]
      [Parameter(Position = 0, Mandatory = true)]
      public string Source
      {
         get { return _source; }
         set
         {
            ProviderInfo providerInfo;
            PSDriveInfo drive;
            // Turns drive-qualified or provider-qualified PowerShell paths into a provider path;
            // the path does not have to exist yet.
            this._source = SessionState.Path.GetUnresolvedProviderPathFromPSPath(value, out providerInfo, out drive);

            // If the path is still relative and the current location is on the FileSystem
            // provider, the raw value is joined to the current folder, e.g. "app.ova" typed in
            // C:\work becomes C:\work\app.ova.
            if (!Path.IsPathRooted(this._source) && this.SessionState.Path.CurrentLocation.Provider.Name == "FileSystem")
            {
               this._source = Path.Combine(SessionState.Path.CurrentFileSystemLocation.Path, value);
            }
         }
      }

      [ValidateNotNullOrEmpty]
      [Parameter(Position = 1)]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VApp), typeof(ResourcePool), typeof(Cluster), Critical = true)]
      [Parameter]
      public VIContainer Location
      {
         get { return _destination; }
         set { _destination = value; }
      }

      [Parameter(Position = 2, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [Alias("Host")]
      [ObnArgumentTransformation(typeof(VMHost), Critical = true)]
      [ViParameter(Mandatory = true)]
      public VMHost VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(Datastore), typeof(DatastoreCluster), Critical = true)]
      [Parameter]
      public StorageResource Datastore
      {
         get { return _datastore; }
         set { _datastore = value; }
      }

      [Parameter]
      public SwitchParameter Force
      {
         get { return _force; }
         set { _force = value; }
      }

      [Alias("StorageFormat")]
      [Parameter]
      public VirtualDiskStorageFormat DiskStorageFormat
      {
         get { return _diskStorageFormat ?? VirtualDiskStorageFormat.Thick; }
         set { _diskStorageFormat = value; }
      }

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical=true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      /// <summary>
      /// Driven by -RunAsync.
      /// </summary>
      protected override Boolean ShouldRunAsync
      {
         get
         {
            return _runAsync;
         }
      }

      public ImportVApp()
      {
         // Sets the operation name kept in the inherited _opName field.
         _opName = Resources.Strings.Core_ImportVApp_Ctor_OperationName;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Checked while the record is processed, so a missing file stops the cmdlet before any
         // server call.
         if (!File.Exists(this._source))
         {
            throw new FileNotFoundException(string.Format("File '{0}' doesn't exist.", this._source));
         }

         // The null guard and lowercasing let a path such as "App.OVA" match as ".ova".
         string extension = (Path.GetExtension(this._source) ?? "").ToLower().Trim();
         switch (extension)
         {
            case ".ova":
            case ".ovf":
               // supported format
               break;
            default:
               // Any other extension, including none at all, which gives an empty string, is
               // rejected as an invalid argument.
               throw ExceptionHelper.CreateClientSideException(
                  "ViCore_ImportVApp_UnsupporedFormat",
                  ErrorCategory.InvalidArgument,
                  null,
                  null,
                  typeof(ViError),
                  ResourceHelper.ResourceService);
         }

         // Because && binds tighter than ||, this reads as (Location given and on a different
         // client than the host) or (Datastore given and on a different client). An omitted
         // parameter skips its own check.
         if (this._destination != null
            && !EvteTo.VimAutomation.Sdk.Util10.MoHelper.ClientEquals(this._destination, this.VMHost)
            ||
            this._datastore != null
            && !EvteTo.VimAutomation.Sdk.Util10.MoHelper.ClientEquals(this._datastore, this.VMHost))
         {
            throw new InvalidArgument(
               "Core_ImportVApp_TryValidateParameterList_OnProcessRecord_DifferentServer",
               ErrorCategory.InvalidArgument,
               Resources.Strings.Core_ImportVApp_TryValidateParameterList_OnProcessRecord_DifferentServer);
         }
         if (this._destination != null)
         {
            // Validates the parent container only when a Location was given.
            SharedParameterHelper.TryValidateResourcePoolParentContainer(
               this._destination.ConvertToVersion<VIContainerInterop>());
         }
         // Every failure above throws, so reaching here means the parameters passed.
         return true;
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The single host is wrapped in a one-element array for the base cmdlet.
         moList = new VIObjectCoreInterop[] { VMHost.ConvertToVersion<VIObjectCoreInterop>() };
         parameterName = "VMHost";
         // True, so -Server serves only to resolve objects by name.
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // vApp is declared as the kind of object this cmdlet affects.
            return new[] { typeof(VApp) };
         }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var sourceFile = new FileInfo(this._source);

         // Each entry is downcast to VMHostInterop so its Name and Client can be read below.
         var hosts = CommonUtil.DowncastList<VIObjectCoreInterop, VMHostInterop>(CommonUtil.NullToDefault(moList));
         var result = new List<TaskInterop>();
         foreach (var host in hosts)
         {
            // The action text names the full file path, and the target text names the host; under
            // -WhatIf nothing is imported.
            string action = string.Format(Resources.Strings.Core_ImportVApp_DoWork_ActionMessage, sourceFile.FullName);
            string target = string.Format(Resources.Strings.Core_ImportVApp_DoWork_Target, host.Name);

            if (ShouldProcess(target, action))
            {
               try
               {
                  // The raw nullable format is passed rather than the DiskStorageFormat getter, so
                  // an unset format is not turned into Thick.
                  result.Add(client.VappService.ImportVApp(sourceFile, host,
                     Datastore.ConvertToVersion<StorageResourceInterop>(),
                     Location.ConvertToVersion<VIContainerInterop>(),
                     Name,
                     this._diskStorageFormat,
                     Force.IsPresent));
               }
               catch (OvfUnsupportedDiskProvisioning e)
               {
                  // This is client-side exception thrown by the OvfImporter on the client-size (PowerCLI).
                  // This exception doesn't include the server connection id, so it's enhanced with the real connection id.
                  var exception = GetUnsupportedDiskProvisioningException(e, host.Client.ConnectionId);
                  // Thrown rather than written, so this error ends the cmdlet and no further hosts
                  // are imported.
                  throw exception;
               }
               catch (VimException vimException)
               {
                  // Server-side VimExceptions are reported and the loop continues with the next
                  // host.
                  this._messageHelper.WriteNonTerminatingError(vimException);
               }
               catch (Exception exception)
               {
                  // Other failures are tagged with this host's connection id.
                  MessageHelper.WriteNonTerminatingError(exception, host.Client.ConnectionId);
               }
            }
         }

         return result;
      }

      /// <summary>
      /// Builds a readable error from the importer's exception. The requested provisioning is
      /// mapped to a PowerCLI format, and the space-separated supported list is split, mapped,
      /// de-duplicated and joined with ", ". For example, a list of three names where two map to
      /// the same format yields two entries.
      /// </summary>
      private VimException GetUnsupportedDiskProvisioningException(OvfUnsupportedDiskProvisioning ovfUnsupportedDiskProvisioning, string connectionId) 
      {
         VirtualDiskStorageFormat? storageFormat = 
            SharedParameterHelper.GetPowerCLIStorageFormat(ovfUnsupportedDiskProvisioning.DiskProvisioning);

         // A null list becomes an empty string so that Split still returns a token array instead
         // of failing.
         string supportedDiskProvisioning = ovfUnsupportedDiskProvisioning.SupportedDiskProvisioning ?? "";

         var supportedTypes =
            Array.ConvertAll(supportedDiskProvisioning.Split(' '), SharedParameterHelper.GetPowerCLIStorageFormat);

         var uniqueSupportedTypes = CommonUtil.Unique(supportedTypes);

         // "Unknown" appears when the requested provisioning maps to no PowerCLI format.
         var formatDescription = storageFormat.HasValue ? 
            storageFormat.Value.ToString() : 
            "Unknown";
         var supportedStorageFormats = new List<string>();
         foreach (var supportedType in uniqueSupportedTypes)
         {
            // Tokens that map to no format are left out of the supported list.
            if (supportedType.HasValue)
            {
               supportedStorageFormats.Add(supportedType.Value.ToString());
            }
         }

         // Keeps the importer's exception as the inner exception and attaches the connection id it
         // lacked.
         var unsupportedDiskProvisioningException = new VimException(
            "ViCore_ImportVApp_UnsupportedDiskProvisioningException",
            ErrorCategory.InvalidOperation,
            string.Format(Resources.Strings.ViCore_ImportVApp_UnsupportedDiskProvisioningException,
               formatDescription,
               string.Join(", ", supportedStorageFormats.ToArray())),
            innerException: ovfUnsupportedDiskProvisioning,
            connectionId: connectionId);

         return unsupportedDiskProvisioningException;
      }
   }
}
