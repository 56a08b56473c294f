#region

using System;
using System.Reflection;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Cloud.Views.Resources;
using EvteTo.VimAutomation.Cloud.Views.Util;

#endregion

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// This class is a base for all Cloud types having persistent data compatible with Cloud data xml files.
    /// It gives abilities to create an instance from existing data and to retrieve its data in the same format
    /// to be serialized.
    /// </summary>
    public class SchemaConvertable
    {
        protected const String VIEWS_NS = "EvteTo.VimAutomation.Cloud.Views";

        private const String SCHEMA_NS = "EvteTo.VimAutomation.Cloud.Schema";

        /// <summary>
        /// Parameterless constructor is needed for the serialization/desrialization mechanism. Do not remove.
        /// </summary>
        public SchemaConvertable()
        {
        }

        #region init, getSchemaObject, populateFromSchemaObject

        /// <summary>
        /// This constructor creates a new instance from the specified data object.
        /// </summary>
        /// <param name="schemaObject">The data object to create the instance from.</param>
        internal SchemaConvertable(object schemaObject, CloudClient client)
        {}

        internal void AfterUpdateFromServer()
        {}

        internal void BeforeUpdateServerData(Object objectToSend)
        {}

        /// <summary>
        /// This method returns the data object holding the data of the current object.
        /// </summary>
        internal virtual Object GetSchemaObject()
        {
            return null;
        }

        /// <summary>
        /// Returns null for a null schema object. Prefers a constructor taking the schema type and
        /// a CloudClient, then one taking the schema type alone; the match is on the exact runtime
        /// schema type.
        /// </summary>
        internal static T ConvertFromSchemaObject<T>(Object schemaObject, CloudClient client) where T : SchemaConvertable
        {
            T result = default(T);

            if (schemaObject != null)
            {
                Type viewType = GetViewTypeFromSchemaObject<T>(schemaObject);

                ConstructorInfo construct = viewType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { schemaObject.GetType(), typeof(CloudClient) }, null);

                if (construct != null)
                    result = (T)construct.Invoke(new Object[] { schemaObject, client });
                else
                {
                    construct = viewType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { schemaObject.GetType() }, null);
                    // When neither constructor exists this call fails with a
                    // NullReferenceException rather than a CloudException.
                    result = (T)construct.Invoke(new Object[] { schemaObject });
                }
            }

            return result;
        }

        private static Type GetViewTypeFromSchemaObject<T>(Object schemaObject) where T : SchemaConvertable
        {
            Type viewType;

            // Arrays have no matching view name, so the requested type T is used directly.
            if (schemaObject.GetType().IsArray)
            {
                viewType = typeof(T);
            }
            else
            if (StaticDataHelper.SchemaTypeNameToViewTypeMap.ContainsKey(schemaObject.GetType().Name))
            {
                viewType = StaticDataHelper.SchemaTypeNameToViewTypeMap[schemaObject.GetType().Name];
            }
            else
            {
                // Falls back to naming convention: schema "VAppType" maps to view
                // "EvteTo.VimAutomation.Cloud.Views.VApp"; every "Type" in the name is removed,
                // not only a suffix.
                viewType = typeof(SchemaConvertable).Assembly.GetType(String.Format("{0}.{1}", VIEWS_NS, schemaObject.GetType().Name.Replace("Type", "")));
            }

            if (viewType == null)
            {
                throw new CloudException(String.Format(Strings.Views_SchemaConvertable_ConvertFromSchemaObject_ViewTypeNotFoud, schemaObject.GetType().Name));
            }

            return viewType;
        }

        /// <summary>
        /// This method populates the object with all the data from the specified object.
        /// </summary>
        /// <param name="schemaObjectData">The data object to copy the data from.</param>
        internal virtual void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
        }

        #endregion

    }
}
