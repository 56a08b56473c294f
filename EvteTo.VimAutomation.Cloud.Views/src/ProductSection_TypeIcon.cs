using System;

using System.Xml;
using System.Runtime.CompilerServices;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// The 'icon' element can contain a module icon that can represent this virtual appliance in user interfaces.
   /// </summary>
   public class ProductSection_TypeIcon : SchemaConvertable
   {
      /// <summary>
      /// Null here stands for an absent attribute; the heightSpecified and widthSpecified flags
      /// carry that across when converting.
      /// </summary>
      private Nullable<ushort> _height;
      private Nullable<ushort> _width;
      private string _mimeType;
      private string _fileRef;
      private XmlAttributeCollection _anyAttr;
      
      
      /// <summary>
      /// Constructor for the ProductSection_TypeIcon class.  Meant for internal use only.
      /// </summary>
      /// <param name="schemaObject">Schema object to base this object on.</param>
      /// <param name="Client">Client object used to request the server.</param>
      /// <returns>void</returns>
      /// <exception cref="System.Xml.XmlException">If there is a XML parsing error</exception>
      /// <exception cref="System.Exception">If there is some other error</exception>
      internal ProductSection_TypeIcon(EvteTo.VimAutomation.Cloud.Schema.ProductSection_TypeIcon schemaObject, CloudClient client)
         : base((object)schemaObject, (EvteTo.VimAutomation.Cloud.Views.CloudClient)client)
      {
         // All fields are filled by the populate step; the base constructor only keeps the schema
         // object and the client.
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// View representing the attributes of the vCloud object
      /// </summary>
      /// <param name="schemaObjectData">This is the schema XML data</param>
      /// <param name="client">This is the client object that communicates with vCloud to execute operations</param>
      /// <returns>void</returns>
      /// <exception cref="System.Xml.XmlException">If there is a XML parsing error</exception>
      /// <exception cref="System.Exception">If there is some other error</exception>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.ProductSection_TypeIcon schemaObject = (EvteTo.VimAutomation.Cloud.Schema.ProductSection_TypeIcon)schemaObjectData;
         //Height
         if (schemaObject.heightSpecified)
         {
            // When the flag is false, any earlier height is kept instead of being cleared.
            this._height = schemaObject.height;
         }
         //Width
         if (schemaObject.widthSpecified)
         {
            this._width = schemaObject.width;
         }
         //MimeType
         this._mimeType = schemaObject.mimeType;
         //FileRef
         this._fileRef = schemaObject.fileRef;
         //AnyAttr
         this._anyAttr = (XmlAttributeCollection)schemaObject.AnyAttr;
         // Runs after all five fields are assigned, so observers see a complete icon.
         this.AfterUpdateFromServer();
         return;
      }


      /// <summary>
      /// Meant for internal use only.
      /// </summary>
      public ProductSection_TypeIcon()
      {
         return;
      }

      /// <summary>
      /// Height hint for the icon. Unit is pixels.This property is required.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public Nullable<ushort> Height
      {
         set
         {
            this._height = value;
            return;
         }
         get
         {
            return this._height;
         }
      }

      /// <summary>
      /// Width hint for the icon. Unit is pixels.This property is required.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public Nullable<ushort> Width
      {
         set
         {
            this._width = value;
            return;
         }
         get
         {
            return this._width;
         }
      }

      /// <summary>
      /// The MIME type of the icon (e.g. image/png, image/jpeg or image/gif).This property is required.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public string MimeType
      {
         set
         {
            this._mimeType = value;
            return;
         }
         get
         {
            return this._mimeType;
         }
      }

      /// <summary>
      /// Reference to a file specified in the References section.This property is required.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public string FileRef
      {
         set
         {
            this._fileRef = value;
            return;
         }
         get
         {
            return this._fileRef;
         }
      }

      /// <summary>
      /// Extra XML attributes that have no typed property; they are carried unchanged through a
      /// load and a save.
      /// </summary>
      public XmlAttributeCollection AnyAttr
      {
         set
         {
            this._anyAttr = value;
            return;
         }
         get
         {
            return this._anyAttr;
         }
      }

      /// <summary>
      /// Values are written in a different order from the populate step; this has no effect because
      /// each one goes to a named field.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.ProductSection_TypeIcon schemaObject = new EvteTo.VimAutomation.Cloud.Schema.ProductSection_TypeIcon();
         //Height
         if (this.Height.HasValue)
         {
            schemaObject.height = this.Height.Value;
            schemaObject.heightSpecified = true;
         }
         else
         {
            schemaObject.heightSpecified = false;
         }
         schemaObject.fileRef = this.FileRef;
         //Width
         if (this.Width.HasValue)
         {
            schemaObject.width = this.Width.Value;
            schemaObject.widthSpecified = true;
         }
         else
         {
            schemaObject.widthSpecified = false;
         }
         //AnyAttr
         schemaObject.AnyAttr = (this.AnyAttr == null) ? null : System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<System.Xml.XmlAttribute>(this.AnyAttr));
         schemaObject.mimeType = this.MimeType;
         return schemaObject;
      }
   }
}
