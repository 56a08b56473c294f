/*
 * Gives the extension view a default Href under the REST client's base address, and adds actions
 * that enable or disable one resource pool under the extension.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public partial class VELLATROExtension : Resource
   {
      /// <summary>
      /// Called at the end of each populate. It leaves a server-supplied Href untouched and
      /// otherwise builds one from the base address and admin/extension, so request URLs that start
      /// from Href still resolve.
      /// </summary>
      internal void AfterUpdateFromServer()
      {
         if (string.IsNullOrEmpty(Href))
         {
            Href = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, "admin/extension");
         }
      }
      
      /// <summary>
      /// The resource pool id is trimmed with TrimUriUrnPrefix and placed into the action path
      /// under Href. A POST with no body is sent, and nothing from the reply is returned. Failures
      /// are converted through ExceptionUtil.
      /// </summary>
      public virtual void EnableResourcePool(string resourcePoolId)
      {
         Object entity = null;
         string apiOperation = CommonUtils.BuildUrl(
            Href,
            string.Format("resourcePool/{0}/action/enable", CommonUtils.TrimUriUrnPrefix(resourcePoolId)));
         try
         {
            Client.RestClient.PostForMessage(apiOperation, entity);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         return;
      }

      /// <summary>
      /// Mirror of EnableResourcePool that posts to the disable action instead. It sends no body
      /// and discards the reply.
      /// </summary>
      public virtual void DisableResourcePool(string resourcePoolId)
      {
         Object entity = null;
         string apiOperation = CommonUtils.BuildUrl(
            Href,
            string.Format("resourcePool/{0}/action/disable", CommonUtils.TrimUriUrnPrefix(resourcePoolId)));
         try
         {
            Client.RestClient.PostForMessage(apiOperation, entity);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         return;
      }
      
   }
}
