/*
 * Picks which of an entity's links to follow, either by view level or by the .NET view type that a
 * link's media type maps to. GetLinkToCloudApiTypeMap sorts every link into a CIViewLevel.
 * ResolveLinkByCloudApiType and GetLinkByCloudApiType share the same logic: they pick from that
 * map and throw when nothing fits. ResolveLinkByViewType instead scans the links directly through
 * StaticDataHelper's media-type-to-type table.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.Vim;

namespace EvteTo.VimAutomation.Cloud.Views.Util
{
    public class EntityUtils
    {
        public static Link ResolveLinkByCloudApiType(
            Entity entity,
            CIViewLevel? viewType)
        {
            Dictionary<CIViewLevel, Link> map = GetLinkToCloudApiTypeMap(entity);
            Link link = null;
            // A requested level is matched exactly, with no fallback to another level.
            if (viewType != null)
            {
                if (map.ContainsKey(viewType.Value))
                {
                    link = map[viewType.Value];
                }
            }
            else
            {
                // With no level requested, the order is Extension, then Admin, then User, so an
                // entity holding both an admin link and a user link resolves to the admin one.
                if (map.ContainsKey(CIViewLevel.Extension))
                {
                    link = map[CIViewLevel.Extension];
                }
                else if (map.ContainsKey(CIViewLevel.Admin))
                {
                    link = map[CIViewLevel.Admin];
                }
                else if (map.ContainsKey(CIViewLevel.User))
                {
                    link = map[CIViewLevel.User];
                }
            }

            /// Throw an exception if no views are found.
            if (link == null)
            {
                // A non-empty map means links exist but not at the wanted level, while an empty
                // map means the entity has no usable links. When no level was given,
                // GetValueOrDefault passes the enum's zero value.
                if (map.Count > 0)
                {
                    throw new ViewLevelNotFoundException(entity.Id, viewType.GetValueOrDefault());
                }
                else
                {
                    throw new EntityLinksNotFoundException(entity.Id, viewType.GetValueOrDefault());
                }
            }

            return link;
        }

        public static Dictionary<CIViewLevel, Link> GetLinkToCloudApiTypeMap(
            Entity entity)
        {
            Dictionary<CIViewLevel, Link> map = new Dictionary<CIViewLevel, Link>();
            if (entity.Link!=null)
            {
                // Later links overwrite earlier ones of the same level, so the last link for each
                // level wins.
                foreach (Link link in entity.Link)
                {
                    // A media type known to StaticDataHelper decides the level. Only otherwise is
                    // the href examined, so each unmapped link must have a non-null Href.
                    if (StaticDataHelper.MediaTypeToApiTypeMap.ContainsKey(link.Type))
                    {
                        CIViewLevel viewType = StaticDataHelper.MediaTypeToApiTypeMap[link.Type];
                        map[viewType] = link;
                    }
                    else if (link.Href.Contains(URI_ADMIN_EXTENSION_PREFIX)) {
                        // The extension test must come before the admin test: an href such as
                        // /api/admin/extension/x also contains /admin/ and would otherwise be
                        // filed as Admin.
                        map[CIViewLevel.Extension] = link;
                    }
                    else if (link.Href.Contains(URI_ADMIN_PREFIX)) {
                        map[CIViewLevel.Admin] = link;
                    }
                    else {
                        // Any href without an admin segment counts as a user link.
                        map[CIViewLevel.User] = link;
                    }
                }
            }
            return map;
        }

        public static Link ResolveLinkByViewType(Entity entity, Type viewType)
        {
            Link link = null;
            // Here entity.Link must be non-null, unlike in GetLinkToCloudApiTypeMap. The first
            // link whose mapped type has the same full name, ignoring case, is returned.
            foreach (Link current in entity.Link)
            {
                if (StaticDataHelper.MediaTypeToViewTypeMap.ContainsKey(current.Type))
                {
                    Type currentType = StaticDataHelper.MediaTypeToViewTypeMap[current.Type];
                    if (viewType.FullName.Equals(currentType.FullName, StringComparison.OrdinalIgnoreCase))
                    {
                        link = current;
                        break;
                    }
                }
            }
            if (link == null)
            {
                throw new CloudException(String.Format(Resources.Strings.Views_CloudClient_GetEnityById_ApiTypeUriNotFoud, entity.Id, viewType.Name));
            }
            return link;
        }

        public static Link GetLinkByCloudApiType(Entity entity, CIViewLevel? viewType)
        {
            Dictionary<CIViewLevel, Link> map = GetLinkToCloudApiTypeMap(entity);
            Link link = null;
            if (viewType != null)
            {
                if (map.ContainsKey(viewType.Value))
                {
                    link = map[viewType.Value];
                }
            }
            else
            {
                if (map.ContainsKey(CIViewLevel.Extension))
                {
                    link = map[CIViewLevel.Extension];
                }
                else if (map.ContainsKey(CIViewLevel.Admin))
                {
                    link = map[CIViewLevel.Admin];
                }
                else if (map.ContainsKey(CIViewLevel.User))
                {
                    link = map[CIViewLevel.User];
                }
            }

            /// Throw an exception if no views are found.
            if (link == null)
            {
                if (map.Count > 0)
                {
                    throw new ViewLevelNotFoundException(entity.Id, viewType.GetValueOrDefault());
                }
                else
                {
                    throw new EntityLinksNotFoundException(entity.Id, viewType.GetValueOrDefault());
                }
            }

            return link;
        }

        /// <summary>
        /// Both prefixes are matched with Contains anywhere in the href, not only at its start.
        /// </summary>
        private const String URI_ADMIN_PREFIX = "/admin/";

        private const String URI_ADMIN_EXTENSION_PREFIX = "/admin/extension/";
    }
}
