using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider
{
    /// <summary>
    /// Dynamic parameters for creating a drive. The location is checked only against the container
    /// and server types that drives can be rooted at.
    /// </summary>
    public class NewPsDriveDynamicParameters
    {
        // we need a special system type, as location can be a different VIContainer type, depending on the service provider
        // we check the input type at the Cmdlet, based on the current drive type

        private object _location;
        [Parameter(ValueFromPipeline = true)]
        [ValidateNotNullOrEmpty]
        public object Location
        {
            set
            {
                // A pipeline value may arrive wrapped in a PSObject, so the underlying object is
                // the one that is type-checked and stored.
                object requestedLocation = (value is PSObject) ? ((PSObject)value).BaseObject : value;

                if (requestedLocation is VIContainerInterop || requestedLocation is VIServerInterop)
                    _location = requestedLocation;
                else
                    throw new ParameterBindingException(Strings.Core_Provider_NewPsDriveDynamicParameters_Location_Set_InvalidLocationType);
            }
            get { return _location; }
        }
    }
}
