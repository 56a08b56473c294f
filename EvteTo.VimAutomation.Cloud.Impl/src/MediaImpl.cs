using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   /// <summary>Kind of a media image.</summary>
   public enum MediaType
   {
      Iso,
      Floppy
   }

   /// <summary>
   /// A media image (ISO or floppy) of a catalog, built from its query record.
   /// </summary>
   internal class MediaImpl : CIObjectImpl, MediaInterop
   {
      private static readonly ApiTypeInfo _apiTypeInfo =
         new ApiTypeInfo(typeof(MediaImpl), "urn:vcloud:media");

      private readonly string _status;
      private readonly bool _published;
      private readonly decimal _sizeMB;
      private readonly Catalog _catalog;
      private readonly CIUser _owner;
      private readonly MediaType _mediaType;
      private readonly OrgVdc _orgVdc;

      internal static ApiTypeInfo ApiTypeInfo { get { return _apiTypeInfo; } }

      public MediaImpl(string id, string name, string description, string distinguishedNameKey, string href,
         string type, CIClient client, string status, bool published, decimal sizeMB, Catalog catalog,
         CIUser owner, MediaType mediaType, OrgVdc orgVdc)
         : base(id, name, description, distinguishedNameKey, href, type, client)
      {
         _status = status;
         _published = published;
         _sizeMB = sizeMB;
         _catalog = catalog;
         _owner = owner;
         _mediaType = mediaType;
         _orgVdc = orgVdc;
      }

      public string Status { get { return _status; } }

      public bool Published { get { return _published; } }

      /// <summary>Size in MB; -1 when the server gives none.</summary>
      public decimal SizeMB { get { return _sizeMB; } }

      public Catalog Catalog { get { return _catalog; } }

      public CIUser Owner { get { return _owner; } }

      public MediaType MediaType { get { return _mediaType; } }

      public OrgVdc OrgVdc { get { return _orgVdc; } }
   }
}
