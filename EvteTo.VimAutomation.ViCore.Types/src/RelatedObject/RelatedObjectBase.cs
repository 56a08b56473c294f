namespace EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject
{
    // Markers of the objects a ToXxx() relation starts from; the sub-interfaces in
    // RelatedObject give the relation itself.

    public interface DatastoreRelatedObjectBase
    {
    }

    public interface ResourcePoolRelatedObjectBase
    {
    }

    public interface VirtualPortGroupRelatedObjectBase
    {
    }

    public interface VirtualSwitchRelatedObjectBase
    {
    }

    public interface VmRelatedObjectBase
    {
    }
}
