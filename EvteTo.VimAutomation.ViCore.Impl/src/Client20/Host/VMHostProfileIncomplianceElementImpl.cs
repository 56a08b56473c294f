/*
 * One property in which a host differs from its profile, given by property name and description.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;

   public interface VMHostProfileIncomplianceElementImpl : EvteTo.VimAutomation.Types.Host.VMHostProfileIncomplianceElement
   {
      string PropertyName { get; }
      string Description { get;}
   }
}
