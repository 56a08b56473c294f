namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    using Cloud.Views;

    internal partial class VAppNetworkUpdateHelper
    {
        /// <summary>
        /// The first network service of the given kind in the network's configuration; null when
        /// it has none.
        /// </summary>
        private static T GetFeature<T>(VAppNetworkConfiguration vAppNetworkConfiguration)
            where T : NetworkService
        {
            NetworkService[] features = vAppNetworkConfiguration.Configuration.Features;
            if (features != null)
            {
                foreach (NetworkService feature in features)
                {
                    T result = feature as T;
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }
    }
}
