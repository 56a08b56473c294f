namespace EvteTo.ImageBuilder.Types {

   /// <summary>
   /// A software depot, known by the URL of its index.
   /// </summary>
   public class SoftwareDepot
   {
      public string DepotUrl { get; set; }

      public override string ToString()
      {
         return DepotUrl;
      }
   }
}
