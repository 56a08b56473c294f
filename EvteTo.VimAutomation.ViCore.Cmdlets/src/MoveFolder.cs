/*
 * Declares the Move-Folder cmdlet, which gathers its inputs: the folders to move, a destination
 * container that must be a folder or datacenter, and optional servers. It hands them to the shared
 * base cmdlet through overrides. The class has no move logic of its own. It supplies the objects
 * to act on, the connections to use, the affected type and a destination check that runs for each
 * record. ConfirmImpact is Medium, so with the default confirm preference the move runs without a
 * prompt unless -Confirm is given.
 */
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Move,"Folder",SupportsShouldProcess=true,ConfirmImpact=ConfirmImpact.Medium)]
   public class MoveFolder : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet {
      #region Parameters
      [Parameter(Position=0,ValueFromPipeline=true)]
      [ViParameter(Mandatory=true)]
      [ObnArgumentTransformation(typeof(Folder))]
      [ProviderContext(SearchUp=false)]
      public Folder[ ] Folder {
         get {
            return _folder ;
         }
         set {
            _folder = value ;
         }
      }

      [Parameter(Position=1)]
      [ViParameter(Mandatory=true)]
      [Alias("Location")]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(Folder),typeof(Datacenter),Critical=true)]
      public VIContainer Destination {
         get {
            return _destination ;
         }
         set {
            _destination = value ;
         }
      }

      [ObnArgumentTransformation(typeof(VIServer),Critical=true)]
      [Parameter]
      public VIServer[ ] Server {
         get {
            return _server ;
         }
         set {
            _server = value ;
         }
      }
      #endregion

      #region Constructors
      public MoveFolder ()
      {
         // The operation name is looked up from resources once per cmdlet instance, so each record
         // processed by this invocation shares it.
         _opName = ResourceHelper.ResourceService.GetString("Core_MoveFolder_Ctor_OperationName");
      }
      #endregion


      #region Overridden methods
      public override List<VIConnection> ConnectionListFromParameter
      {
         get 
         {
            return GetConnectionListFromParameter(Server);
         }
      }   

      /// <summary>
      /// The destination is checked on every record rather than once at binding. Any outcome of the
      /// helper that does not throw is treated as valid, because the method returns true
      /// unconditionally.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         SharedParameterHelper.TryValidateFolderParentContainer(_destination.ConvertToVersion<VIContainerInterop>());
         return true;
      }   
     
      protected override System.Type[] AffectedObjectTypes
      {
         get
         {
            return new [] { typeof(Folder) } ;
         }
      }

      /// <summary>
      /// Hands the base class the bound folders as interop objects, under the parameter name
      /// "Folder". The flag is set to true here, as in the resource pool and template cmdlets, and
      /// unlike the inventory cmdlet.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
                                                            out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = Folder.ConvertToVersion<VIObjectCoreInterop>() ;
         parameterName = "Folder";
         isServerParameterObnOnly = true;
      }
      #endregion

      #region Private members
      private VIContainer _destination ; 
      /// <summary>
      /// Starts from DefaultFolderValue.ArrayInstance rather than null, so reads of Folder before
      /// binding return that instance.
      /// </summary>
      private Folder[] _folder = DefaultFolderValue.ArrayInstance ;
      private VIServer[] _server ;
      #endregion
   }
}
