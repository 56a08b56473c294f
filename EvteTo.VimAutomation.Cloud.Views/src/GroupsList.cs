/*
 * Converts a server group-reference list between its schema object and this view, and back. The
 * internal constructor hands the schema object to the base constructor and then to
 * PopulateFromSchemaObject, which lets the base fill its shared state, rebuilds the reference
 * array and then calls AfterUpdateFromServer. GetSchemaObject goes the other way and builds a new
 * schema object from the extension attributes, the extensions and the references.
 */
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views {
   /// <summary>
   /// View of a list of group references as returned by the server.
   /// </summary>
   public  class GroupsList : VCloudExtensible {
      private Reference[] _groupReference;
      internal GroupsList(EvteTo.VimAutomation.Cloud.Schema.GroupsListType schemaObject, CloudClient client)
            : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         // The base populates its shared state first, so this override only adds the reference
         // list.
         base.PopulateFromSchemaObject(schemaObjectData, client);
         // The cast throws if the object passed in is any other schema type.
         EvteTo.VimAutomation.Cloud.Schema.GroupsListType data = (EvteTo.VimAutomation.Cloud.Schema.GroupsListType)schemaObjectData;
         // A missing list clears the field; an empty one becomes a zero-length array.
         this._groupReference = null;
         if (data.GroupReference != null) {
            this._groupReference = new Reference[data.GroupReference.Length];
            for (int i = 0; i < data.GroupReference.Length; i++) {
               _groupReference[i] = SchemaConvertable.ConvertFromSchemaObject<Reference>(data.GroupReference[i], client);
            }
         }
         // This is called only after the reference array has been fully rebuilt.
         AfterUpdateFromServer();
      }
      /// <summary>
      /// A view made this way has a null GroupReference, so GetSchemaObject leaves the schema list
      /// unset.
      /// </summary>
      public GroupsList() {
      }
      public Reference[] GroupReference {
         get { return _groupReference; }
         set { this._groupReference = value; }
      }
      internal override object GetSchemaObject() {
         EvteTo.VimAutomation.Cloud.Schema.GroupsListType obj = new EvteTo.VimAutomation.Cloud.Schema.GroupsListType();
         obj.AnyAttr=(XmlAttribute[])AnyAttr;
         if (VCloudExtension != null) {
            // A new array is allocated, so the schema object never shares the view's array.
            obj.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[VCloudExtension.Length];
            for (int i=0; i < VCloudExtension.Length; i++) {
               obj.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
            }
         }
         // Entries are converted one by one, so a null element in GroupReference throws here.
         if (GroupReference != null) {
            obj.GroupReference = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[GroupReference.Length];
            for (int i =0; i < GroupReference.Length; i++) {
               obj.GroupReference[i] = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)GroupReference[i].GetSchemaObject();
            }
         }
         return obj;
      }
   }
}
