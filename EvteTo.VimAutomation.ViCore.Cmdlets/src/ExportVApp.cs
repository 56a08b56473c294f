using System;
using System.Collections.Generic;
using System.IO;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Exports a vApp to an OVF package.</para>
   /// <para type="description">The Export-VApp cmdlet exports a vApp to an Open Virtualization Format (OVF) package.</para>
   /// <example>
   /// <code>PS C:\> Export-VApp -Destination . -VApp myVApp</code>
   /// <para>The command exports the vApp myVApp in the current directory.</para>
   /// </example>
   /// </summary>
   [Cmdlet(VerbsData.Export, "VApp", SupportsShouldProcess = true, ConfirmImpact= ConfirmImpact.Low, DefaultParameterSetName = VAPP_PARAMETERSET_NAME)]
   public class ExportVApp : BaseCmdlet
   {
      #region Constructors

      public ExportVApp()
      {
         _opName = Strings.Core_ExportVApp_Ctor_OperationName;
      }

      #endregion

      private VApp[] _vapp = Commands.Framework.DefaultValue.DefaultVAppValue.ArrayInstance;
      /// <summary>
      /// Defaults to true, so unless the caller passes -CreateSeparateFolder:$false, an OVF export
      /// goes into its own subfolder.
      /// </summary>
      private bool _createSeparateFolder = true;


      #region Cmdlet Parameters

      /// <summary>
      /// <para type="description">Specifies the destination path of the folder where the vApp will be saved. </para>
      /// </summary>
      /// <remarks>If the folder does not exist, the cmdlet will fail. If a vApp OVF file with the same name exists, the OVF file will be overwritten.</remarks>
      [Parameter(Position = 0)]
      [ValidateNotNullOrEmpty]
      public string Destination
      {
         get { return _destinationPath; }
         set
         {
            ProviderInfo provider;
            PSDriveInfo drive;
            // The path is resolved when the parameter is bound, so a relative value is taken
            // against the current location at that moment; it does not have to exist yet.
            _destinationPath = SessionState.Path.GetUnresolvedProviderPathFromPSPath(value, out provider, out drive);
         }
      }

      /// <summary>
      /// <para type="description">Specifies the vApp object to export.</para>
      /// </summary>
      [Parameter(ParameterSetName = VAPP_PARAMETERSET_NAME, Position = 1, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new Type[] { typeof(VApp) }, Critical = true)]
      [ViParameter(Mandatory = true, ParameterSetName = VAPP_PARAMETERSET_NAME)]
      [ProviderContext(SearchUp = false, AcceptableType = typeof(VApp))]
      public VApp[] VApp
      {
         get { return _vapp; }
         set { _vapp = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the name of the exported package.</para>
      /// <para type="description">The name must not contain characters that are invalid in file names or paths.</para>
      /// </summary>
      [Parameter]
      public string Name
      {
         get
         {
            return _name;
         }
         set
         {
            // A null name is allowed and means the package is named after each exported item
            // instead.
            if (value != null)
            {
               // Both character sets are checked because the name becomes a folder name and also
               // part of the file path; any hit rejects the whole value before it is stored.
               if (value.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 ||
                   value.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
               {
                  throw new InvalidArgument("Core_ExportVApp_Name_set_InvalidName", ErrorCategory.InvalidArgument, Strings.Core_ExportVApp_Name_set_InvalidName);
               }

            }
            _name = value;
         }
      }

      /// <summary>
      /// <para type="description">Overwrites the OVF file with the same name.</para>
      /// </summary>
      /// <remarks>The Force parameter applies if a vApp with the same name already exists.</remarks>
      [Parameter]
      public SwitchParameter Force { get; set; }

      /// <summary>
      /// <para type="description">Specifies the format of the exported package.</para>
      /// </summary>
      [Parameter]
      public VAppStorageFormat Format
      {
         get { return _format; }
         set { _format = value; }
      }

      /// <summary>
      /// <para type="description">Disables the default behaviour of exporting a vApp into a separate directory in the target folder.</para>
      /// <para type="description">This parameter is intended as a backward compatibility between the vSphere Management Assistant Appliance export and the cmdlet's behavior.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter CreateSeparateFolder
      {
         get { return _createSeparateFolder; }
         set { _createSeparateFolder = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the value of the Description parameter that you should assign to the whole OVF package.</para>
      /// <para type="description">The description is added to the OVF file and there is no effect on the vApp. The OVF description is shown when the package gets imported.</para>
      /// </summary>
      [Parameter]
      public string Description { get; set; }

      /// <summary>
      /// <para type="description">Specifies the vSphere servers on which you run the cmdlet.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server { get; set; }

      /// <summary>
      /// <para type="description">Runs the cmdlet in an asynchronous mode. The cmdlet returns the started tasks without waiting for them to complete.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the virtual machine to export.</para>
      /// </summary>
      [Parameter(ParameterSetName = VM_PARAMETERSET_NAME, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new Type[] { typeof(VirtualMachine) }, Critical = true)]
      [ViParameter(Mandatory=true, ParameterSetName = VM_PARAMETERSET_NAME)]
      public VirtualMachine[] VM { get; set; }

      #endregion

      private string _destinationPath;
      private VAppStorageFormat _format;
      private bool _runAsync;
      private string _name;

      #region Overrides

      protected override void GetMoListFromCmdletParameter(
         out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly)
      {
         moList = null;
         parameterName = null;
         // Marks the Server parameter as used only for resolving names of the VApp or VM
         // arguments.
         isServerParameterObnOnly = true;

         // Only one of the two parameter sets can be active, so exactly one branch fills moList;
         // with any other set name, moList stays null.
         switch (this.ParameterSetName)
         {
            case VAPP_PARAMETERSET_NAME:
            {
               moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(this._vapp).ToArray();
               parameterName = "VApp";
            } break;
            case VM_PARAMETERSET_NAME:
            {
               moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(this.VM).ToArray();
               parameterName = "VM";
            } break;
      }
   }

      #region Run Async

      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      #endregion

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Parameter set names.
      /// </summary>
      private const string VAPP_PARAMETERSET_NAME = "ExportVApp";
      private const string VM_PARAMETERSET_NAME = "ExportVM";

      /// <summary>
      /// Each item is confirmed through ShouldProcess and exported separately, so one failing
      /// export does not stop the rest; only the folder checks end the whole command.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // validate the destination path.
         var destination = ExpandPath(_destinationPath);

         var tasks = new List<TaskInterop>();

         var cmdName = MyInvocation.MyCommand.Name;
         foreach (VIObjectInterop item in moList)
         {
            var descr = string.Format(
               Strings.Core_ExportVApp_DoWork_ActionMessage,
               item.Name);

            if (ShouldProcess(descr, cmdName))
            {
               // An explicit Name is applied to every item, so piping several items with one Name
               // makes them share a folder and file name.
               var currentLevelVappName = 
                  Name != null ? FileSystemHelper.GetSafeFileName(Name) : FileSystemHelper.GetSafeFileName(item.Name);
               var nextLevelDestination = destination;
               
               // Folder creation only happens for the Ovf format with separate folders enabled; in
               // every other case the export writes straight into the destination.
               if (Format == VAppStorageFormat.Ovf && _createSeparateFolder)
               {
                  if (!Directory.Exists(destination))
                  {
                     // Without Force, a missing destination ends the whole command rather than
                     // just this item; with Force, the destination is created.
                     if (!Force)
                     {
                        var ex = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument(
                           "ViCore_ExportVApp_DoWork_DirectoryDoesNotExists", "Destination", destination);
                        // The error is registered as distributed terminating before it is thrown
                        // so the front end shows it as the terminating error.
                        CoreServiceFactory.CoreService.ErrorService.SetDistributedTerminatingError(ex, frontEndThrow: true);
                        throw ex;
                     }

                     Directory.CreateDirectory(destination);
                  }

                  // For example, destination C:\out with item web01 gives C:\out\web01 as the
                  // package folder.
                  nextLevelDestination = Path.Combine(destination, currentLevelVappName);
                  if (!Directory.Exists(nextLevelDestination))
                  {
                     Directory.CreateDirectory(nextLevelDestination);
                  }
                  else
                  {
                     // An existing package folder is reused only with Force; otherwise the command
                     // ends so existing files are not overwritten.
                     if (!Force)
                     {
                        var ex = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument(
                           "ViCore_ExportVApp_DoWork_DirectoryAlreadyExists", "Destination");
                        CoreServiceFactory.CoreService.ErrorService.SetDistributedTerminatingError(ex, frontEndThrow: true);
                        throw ex;
                     }
                  }
               }

               try
               {
                  // The cast assumes every item from either parameter set supports an export
                  // lease.
                  tasks.Add(client.VappService.ExportVApp((ObtainExportLease)item, nextLevelDestination, currentLevelVappName,
                              Description, Force.ToBool(), Format));
               }
               catch (VimException e)
               {
                  // Server-side errors and all other exceptions are both reported as
                  // non-terminating, so later items still get exported.
                  _messageHelper.WriteNonTerminatingError(e);
               }
               catch (Exception e)
               {
                  MessageHelper.WriteNonTerminatingError(e, client.ConnectionId);
               }
            }
         }
         return tasks;
      }

      /// <summary>
      /// An empty path means the current file system location; if the current provider is not the
      /// file system, the value stays empty.
      /// </summary>
      private string ExpandPath(string path)
      {
         if (string.IsNullOrEmpty(path))
         {
            if (SessionState.Path.CurrentLocation.Provider.Name == "FileSystem")
            {
               path = SessionState.Path.CurrentFileSystemLocation.Path;
            }
         }
         else
         {
            char invalidChar;
            var isValid = CheckValidPath(path, out invalidChar);
            if (!isValid)
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Core_ExportVApp_Destination_InvalidPath",
                  ErrorCategory.InvalidArgument,
                  innerException: null,
                  exceptionType: typeof(ViError),
                  resourceService: ResourceHelper.ResourceService,
                  connectionId: null,
                  args: new object[] { invalidChar });
            }
         }

         // A relative path is anchored to the current file system location, but only when the
         // current provider is the file system.
         if (!Path.IsPathRooted(path) && SessionState.Path.CurrentLocation.Provider.Name == "FileSystem")
         {
            path = Path.Combine(SessionState.Path.CurrentFileSystemLocation.Path, path);
         }

         return path;
      }

      /// <summary>
      /// The whole path is checked against invalid path characters, and only its last segment
      /// against invalid file-name characters, because directory separators are valid in a path but
      /// not in a file name.
      /// </summary>
      private static bool CheckValidPath(string path, out char invalidChar)
      {
         var index = path.IndexOfAny(Path.GetInvalidPathChars());
         // Set to the null character when no invalid character is found, so the out value always
         // has a defined value.
         invalidChar = '\0';

         if (index >= 0)
         {
            invalidChar = path[index];
         }
         else
         {
            index = Path.GetFileName(path).IndexOfAny(Path.GetInvalidFileNameChars());
            if (index >= 0)
            {
               invalidChar = Path.GetFileName(path)[index];
            }
         }

         return (index < 0);
      }

      #endregion
   }
}
