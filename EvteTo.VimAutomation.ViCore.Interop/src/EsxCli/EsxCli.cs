/*
 * Declares interop interfaces over the esxcli types, and none of them adds members.
 * EsxCliExecuterInterop and EsxCliObjectInterop extend nothing and act as plain marker interfaces.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.EsxCli;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.EsxCli
{
   public interface DynamicManagedObjectInterop : DynamicManagedObject
   {
   }

   public interface DynamicTypeManagerInterop : DynamicTypeManager, DynamicManagedObjectInterop
   {
   }

   public interface EsxCliElementInterop : EsxCliElement, VIObjectCoreInterop
   {
   }

   public interface EsxCliExecuterInterop
   {
   }

   public interface EsxCliHelpInterop : EsxCliHelp
   {
   }

   /// <summary>
   /// Written in full because, inside this namespace, the simple name EsxCli resolves to the
   /// enclosing namespace rather than to the imported type.
   /// </summary>
   public interface EsxCliInterop : EvteTo.VimAutomation.ViCore.Types.V1.EsxCli.EsxCli
   {
   }

   public interface EsxCliMethodHelpInterop : EsxCliMethodHelp
   {
   }

   public interface EsxCliObjectInterop
   {
   }

   public interface EsxCliParameterHelpInterop : EsxCliParameterHelp
   {
   }

   public interface MoInstanceDescriptorInterop : MoInstanceDescriptor
   {
   }
}
