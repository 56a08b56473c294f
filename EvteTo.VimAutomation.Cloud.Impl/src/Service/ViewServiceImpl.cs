using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   /// <summary>
   /// Reads the views of cloud objects, ids or hrefs from the server of the client. A failure is
   /// reported for its item and the other items are still read.
   /// </summary>
   internal class ViewServiceImpl : BaseServiceImpl, ViewService
   {
      public ViewServiceImpl(CIClientImpl client) : base(client)
      {
      }

      public IEnumerable<SchemaConvertable> GetCiView(IEnumerable<CIObjectInterop> objectList)
      {
         foreach (CIObjectInterop ciObject in objectList)
         {
            SchemaConvertable view = ciObject.Href != null
               ? GetView(ciObject.Href, null)
               : GetView(ciObject.Id, null);
            if (view != null)
            {
               yield return view;
            }
         }
      }

      /// <summary>
      /// Each string is a view href or an entity id; the view of an id is read at the given level,
      /// or at the most detailed level the user may read when none is given.
      /// </summary>
      public IEnumerable<SchemaConvertable> GetCiView(string[] idList, CIViewLevel? viewLevel = null)
      {
         foreach (string idOrHref in idList)
         {
            SchemaConvertable view = GetView(idOrHref, viewLevel, true);
            if (view != null)
            {
               yield return view;
            }
         }
      }

      private SchemaConvertable GetView(string idOrHref, CIViewLevel? viewLevel, bool skipForbidden = false)
      {
         try
         {
            CloudClient viewClient = Client.ConnectivityService.ViewClient;
            Uri uri;
            bool isHref = Uri.TryCreate(idOrHref, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
            if (isHref && skipForbidden && Uri.Compare(uri, viewClient.RestClient.BaseAddress, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) != 0)
            {
               return null; // the href of another server
            }
            return isHref
               ? viewClient.GetView(idOrHref)
               : viewClient.GetView(idOrHref, viewLevel);
         }
         catch (Exception ex)
         {
            // An id or href this server does not hold is skipped: the caller reports what no server found.
            if (!(skipForbidden && ex is Views.Exceptions.CloudException cloudException && ExceptionUtil.IsAccessViolationException(cloudException)))
            {
               ExceptionUtil.ProcessCloudError(ex, "CloudImpl_ViewServiceImpl_GetCiView", Client.ConnectionId);
            }
            return null;
         }
      }
   }
}
