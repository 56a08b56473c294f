/*
 * Keeps a version number per object id, drawn from one shared counter, so each registration or
 * increment gets a higher number than any handed out before. Objects are stamped through
 * IncrementVersion or SetCurrentVersion. TryValidateIsUpToDate later rejects an object whose stamp
 * is below the id's stored version, meaning the id was incremented after the object was stamped.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    using System;
    using System.Collections.Generic;
    using EvteTo.VimAutomation.ViCore.Types.V1;

    internal static class ObjectVersionService
    {
        #region Private Fields

        /// <summary>
        /// The map is shared by the per-server work that runs in parallel, so it is a concurrent one.
        /// </summary>
        private static ulong _nextVersion;
        /// <summary>
        /// Keyed by object id; holds the counter value from that id's latest increment.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, ulong> _idToVersionMapping;

        #endregion

        #region Static Constructors

        static ObjectVersionService()
        {
            _nextVersion = 0UL;
            _idToVersionMapping = new System.Collections.Concurrent.ConcurrentDictionary<string, ulong>();
        }

        #endregion

        #region Internal Methods
        
        static internal void IncrementVersion(string id)
        {
            // Post-increment stores the current counter and then advances it, so a counter of 5
            // maps the id to 5 and leaves 6.
            _idToVersionMapping[id] = _nextVersion++;
        }

        internal static bool IsRegistered(string id)
        {
            return _idToVersionMapping.ContainsKey(id);
        }

        internal static ulong GetVersion(string id)
        {
            // Checked first so a missing id raises an ArgumentException naming the id instead of
            // the indexer's KeyNotFoundException.
            if (!_idToVersionMapping.ContainsKey(id))
            {
                throw new ArgumentException(string.Format("Object with the passed id is not registered for versioning: '{0}'.", id), "id");
            }

            return _idToVersionMapping[id];
        }

        internal static Versionable IncrementVersion(Versionable obj)
        {
            var versionedObj = obj;

            // Captured before the increment so the object and the map get the same number.
            var version = _nextVersion;
            _idToVersionMapping[obj.Id] = _nextVersion++;

            versionedObj.Version = version;

            return obj;
        }

        internal static Versionable SetCurrentVersion(Versionable obj)
        {
            Versionable versionedObj;

            // An unseen id gets a fresh number; a known id copies the stored number, so the object
            // counts as current.
            if (!_idToVersionMapping.ContainsKey(obj.Id))
            {
                versionedObj = IncrementVersion(obj);
            }
            else
            {
                versionedObj = obj;
                versionedObj.Version = _idToVersionMapping[versionedObj.Id];
            }

            return versionedObj;
        }

        internal static void TryValidateIsUpToDate(Versionable obj, string parameterName)
        {
            // obj.Id must already be registered, or the indexer throws KeyNotFoundException. Equal
            // versions pass.
            if (_idToVersionMapping[obj.Id] > obj.Version)
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Client20_ObjectVersionService_VerifyIsCurrentVersion_ExpiredObject",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                    null,
                    null,
                    typeof(Sdk.Types.V1.ErrorHandling.VimException.VimException),
                    ResourceHelper.ResourceService,
                    null,
                    parameterName);
            }
        }

        #endregion
    }
}
