/*
 * Describes a managed type: its name, CLR type, distinguished name key, the API version it
 * appeared in, and a map from each property name to the ApiVersion flags it is available in. The
 * query methods test availability by bitwise AND with the requested flags. A property therefore
 * counts as supported when it shares at least one flag with the request.
 */
using System;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
    class ManagedClassInfo
    {
        #region Private Members

        private ApiVersion _introducedInVersion;
        private Dictionary<string, ApiVersion> _properties;
        private string _typeName;
        private Type _type;
        private readonly string _distinguishedNameKey;

        #endregion

        #region Constructors

        public ManagedClassInfo(string typeName, Type type, string distinguishedNameKey, Dictionary<string, ApiVersion> props)
            : this(typeName, type, distinguishedNameKey, props, ApiVersion.V1)
        {
        }

        public ManagedClassInfo(string typeName, Type type, string distinguishedNameKey, Dictionary<string, ApiVersion> props, 
            ApiVersion introducedInVersion)
        {
            _properties = props;
            _introducedInVersion = introducedInVersion;
            _typeName = typeName;
            _type = type;
            _distinguishedNameKey = distinguishedNameKey;
        }

        #endregion

        #region Public Members

        public Dictionary<string, ApiVersion> Properties
        {
            get { return _properties; }
            // Replacing the map changes the results of all three query methods from then on.
            set { _properties = value; }
        }

        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        public Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public ApiVersion IntroducedInVersion
        {
            get { return _introducedInVersion; }
        }

        public string DistinguishedNameKey 
        {
            get { return _distinguishedNameKey; }
        }
        #endregion

        #region Methods

        public string[] GetPropertiesByApiVersion(ApiVersion version)
        {
            List<string>  propertiesNames = new List<string>();
            foreach (KeyValuePair<string, ApiVersion> property in _properties)
            {
                // Passing several flags combined returns the properties available in any one of
                // them.
                if ((property.Value & version) != ApiVersion.None)
                {
                    propertiesNames.Add(property.Key);
                }
            }
            return propertiesNames.ToArray();
        }

        public bool AllPropertiesSupportVersion(ApiVersion version)
        {
            // An empty property map makes this return true, since the loop never runs.
            bool allPropertiesSupportsVersion = true;
            foreach (ApiVersion version1 in _properties.Values)
            {
                // A single property with no flag in common with version is enough to give false,
                // and the loop stops there.
                if ((version1 & version) == ApiVersion.None)
                {
                    allPropertiesSupportsVersion = false;
                    break;
                }
            }
            return allPropertiesSupportsVersion;
        }

        public bool IsPropertySupportedInApiVersion(string name, ApiVersion version)
        {
            ApiVersion currentVersion;
            // A name not in the map gives false rather than throwing; names are matched by the
            // comparer of the dictionary the caller supplied.
            return _properties.TryGetValue(name, out currentVersion) 
                && ((currentVersion & version) != ApiVersion.None);
        }

        #endregion
    }
}
