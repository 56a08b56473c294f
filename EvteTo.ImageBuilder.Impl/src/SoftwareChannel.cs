using ImagefactoryApi;

namespace EvteTo.ImageBuilder.Types {

   /// <summary>
   /// A software channel of a depot, as the depot manager reports it.
   /// </summary>
   public class SoftwareChannel
   {
      public SoftwareChannel(DepotManagerChannelSpec spec)
      {
         Name = spec.name;
         DepotUrl = spec.depotUrl;
      }

      public string Name { get; private set; }

      public string DepotUrl { get; private set; }

      public override string ToString()
      {
         return Name;
      }
   }
}
