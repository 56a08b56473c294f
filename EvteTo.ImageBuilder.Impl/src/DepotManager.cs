using ImagefactoryApi;

namespace EvteTo.ImageBuilder.Impl {

   /// <summary>
   /// The depot manager of the image builder server: the depots it is connected to and their channels.
   /// </summary>
   public class DepotManager
   {
      private readonly ImagefactoryService service;
      private readonly ManagedObjectReference moRef;

      internal DepotManager(ImagefactoryService service, ManagedObjectReference moRef)
      {
         this.service = service;
         this.moRef = moRef;
      }

      /// <summary>
      /// The channels of the connected depots that match the filter; an empty array when none do.
      /// </summary>
      public DepotManagerChannelSpec[] QueryChannels(ChannelFilterSpec filter)
      {
         return service.QueryDepotManagerChannels(moRef, filter) ?? new DepotManagerChannelSpec[0];
      }
   }
}
