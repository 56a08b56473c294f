/*
 * Copies a File_Type's id, href and extra XML members into a view, and builds a new File_Type from
 * the view when it is written back.
 */
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// A file entry of the OVF References part: its id (which disks and icons refer to) and its
   /// location.
   /// </summary>
   public class OvfFile : SchemaConvertable
   {
      private string _id;
      private string _href;
      private XmlElement[] _any;
      private XmlAttributeCollection _anyAttr;

      internal OvfFile(EvteTo.VimAutomation.Cloud.Schema.File_Type schemaObject, CloudClient client) : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.File_Type fileType = (EvteTo.VimAutomation.Cloud.Schema.File_Type)schemaObjectData;
         // Strings are immutable, so copying them is enough; the Any array and AnyAttr collection
         // are shared with the schema object.
         this._id = fileType.id;
         this._href = fileType.href;
         this._any = fileType.Any;
         this._anyAttr = fileType.AnyAttr;
         this.AfterUpdateFromServer();
      }

      /// <summary>
      /// Leaves all four members null for callers that set them before writing.
      /// </summary>
      public OvfFile()
      {
      }

      public string Id
      {
         get { return _id; }
         set { _id = value; }
      }

      public string Href
      {
         get { return _href; }
         set { _href = value; }
      }

      public XmlElement[] Any
      {
         get { return _any; }
         set { _any = value; }
      }

      public XmlAttributeCollection AnyAttr
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }

      /// <summary>
      /// Builds a new File_Type on each call and writes only these four members, nothing from the
      /// base class; Any and AnyAttr go over by reference.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.File_Type fileType = new EvteTo.VimAutomation.Cloud.Schema.File_Type();
         fileType.id = this.Id;
         fileType.href = this.Href;
         fileType.Any = this.Any;
         fileType.AnyAttr = this.AnyAttr;
         return fileType;
      }
   }
}
