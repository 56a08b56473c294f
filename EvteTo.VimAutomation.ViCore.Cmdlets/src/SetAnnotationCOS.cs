using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Sets the value of an annotation
   /// </summary>
   [Cmdlet(VerbsCommon.Set, "Annotation",
      SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.Medium)]
   public partial class SetAnnotation
   {
      /// <summary>
      /// Holds any of the six inventory kinds in AffectedObjectTypes; names are turned into objects
      /// by the argument transformation.
      /// </summary>
      private InventoryItem[] _entity;
      private CustomAttribute _customAttribute;
      private string _value;
      private VIServer[] _server;

      /// <summary>
      /// <para type="description">Object onto which the annotation will be placed.</para>
      /// </summary>
      [ObnArgumentTransformation(typeof(VirtualMachine),
         typeof(ResourcePool),
         typeof(Folder),
         typeof(VMHost),
         typeof(Cluster),
         typeof(Datacenter))]
      [ViParameter(Mandatory = true)]
      [Parameter(Position = 0,
         ValueFromPipeline = true)]
      [ValidateNotNull]
      public InventoryItem[] Entity
      {
         get { return _entity; }

         set { _entity = value; }
      }

      /// <summary>
      /// <para type="description">Custom attribute to use.</para>
      /// </summary>
      [ViParameter(Mandatory = true)]
      [Parameter(Position = 1,
         ValueFromPipeline = true)]
      [CustomObnAttribute(typeof(CustomAttribute))]
      [ValidateNotNull]
      public CustomAttribute CustomAttribute
      {
         // May hold a plain name wrapper, with or without wildcards, rather than a real custom
         // attribute; DoWork resolves this per connection.
         get { return _customAttribute; }

         set { _customAttribute = value; }
      }

      /// <summary>
      /// <para type="description">Value to use.</para>
      /// </summary>
      [Parameter(Position = 2, Mandatory = true)]
      [ValidateNotNull]
      [AllowEmptyString]
      public string Value
      {
         // Null is rejected but an empty string is allowed, so a note can be set to blank.
         get { return _value; }

         set { _value = value; }
      }

      /// <summary>
      /// <para type="description">
      /// The servers on which the operation should be performed. If no server
      /// is specified, the default server connections should be used.
      /// </para>
      /// </summary>
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      [Parameter]
      [ValidateNotNullOrEmpty]
      public VIServer[] Server
      {
         // When given, it must hold at least one server.
         get { return _server; }

         set { _server = value; }
      }
   }
}
