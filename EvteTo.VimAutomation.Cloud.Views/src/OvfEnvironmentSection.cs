/*
 * Views over OVF environment sections, read from schema objects and written back as new ones. The
 * abstract base copies only AnyAttr from a Section_Type1. The platform and property sections chain
 * to it and then fill their own fields, and each GetSchemaObject builds a new schema object from
 * the current property values. Because the base constructor calls the virtual
 * PopulateFromSchemaObject, the derived override runs before the derived constructor body, which
 * then runs it once more. Each pass simply reassigns the fields from the same schema object, so
 * the second pass yields the same values.
 */
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Base for the sections of an OVF environment (the document a guest reads at deployment):
   /// the platform section, the property section and other sections.
   /// </summary>
   public abstract class OvfEnvironmentSection : Resource
   {
      internal OvfEnvironmentSection(Section_Type1 schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// Like OvfEnvelopeSection, this does not call the base populate: an environment section is
      /// no ResourceType.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         // Section_Type1 is the common schema base, so derived overrides pass their more specific
         // schema object through this cast unchanged.
         Section_Type1 schemaObject = (Section_Type1)schemaObjectData;
         // AnyAttr is the inherited property, so it is set through its setter rather than a field
         // of this class.
         AnyAttr = schemaObject.AnyAttr;
         // Runs at the end of this base pass, and each derived override calls it again at the end
         // of its own pass.
         AfterUpdateFromServer();
      }

      public OvfEnvironmentSection()
      {
      }
   }

   /// <summary>
   /// Represents the PlatformSection_Type element: information about the deployment platform.
   /// </summary>
   public class OvfPlatformSection : OvfEnvironmentSection
   {
      private CimString _kind;
      private CimString _version;
      private CimString _vendor;
      private CimString _locale;
      private int? _timezone;
      private XmlElement[] _any;

      internal OvfPlatformSection(PlatformSection_Type schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         PlatformSection_Type schemaObject = (PlatformSection_Type)schemaObjectData;
         _kind = ConvertFromSchemaObject<CimString>(schemaObject.Kind, client);
         _version = ConvertFromSchemaObject<CimString>(schemaObject.Version, client);
         _vendor = ConvertFromSchemaObject<CimString>(schemaObject.Vendor, client);
         _locale = ConvertFromSchemaObject<CimString>(schemaObject.Locale, client);
         // The Specified flag picks between a value and null: a false flag gives null whatever
         // Timezone holds, and a true flag with -300 gives -300.
         _timezone = schemaObject.TimezoneSpecified ? schemaObject.Timezone : (int?)null;
         _any = schemaObject.Any;
         AfterUpdateFromServer();
      }

      public OvfPlatformSection()
      {
      }

      public CimString Kind
      {
         get { return _kind; }
         set { _kind = value; }
      }

      public CimString Version
      {
         get { return _version; }
         set { _version = value; }
      }

      public CimString Vendor
      {
         get { return _vendor; }
         set { _vendor = value; }
      }

      public CimString Locale
      {
         get { return _locale; }
         set { _locale = value; }
      }

      /// <summary>
      /// Minutes from UTC; null when not given.
      /// </summary>
      public int? Timezone
      {
         get { return _timezone; }
         set { _timezone = value; }
      }

      public XmlElement[] Any
      {
         get { return _any; }
         set { _any = value; }
      }

      internal override object GetSchemaObject()
      {
         PlatformSection_Type schemaObject = new PlatformSection_Type();
         schemaObject.AnyAttr = this.AnyAttr;
         // Null properties are skipped, leaving those schema members as the new object has them.
         if (this.Kind != null) schemaObject.Kind = (cimString)this.Kind.GetSchemaObject();
         if (this.Version != null) schemaObject.Version = (cimString)this.Version.GetSchemaObject();
         if (this.Vendor != null) schemaObject.Vendor = (cimString)this.Vendor.GetSchemaObject();
         if (this.Locale != null) schemaObject.Locale = (cimString)this.Locale.GetSchemaObject();
         // Flag and value are written as a pair: null becomes Specified false with 0, and 120
         // becomes true with 120, so reading the result back restores the same nullable.
         schemaObject.TimezoneSpecified = this.Timezone.HasValue;
         schemaObject.Timezone = this.Timezone.GetValueOrDefault();
         // The same array is handed over, not copied.
         schemaObject.Any = this.Any;
         return schemaObject;
      }
   }

   /// <summary>
   /// Represents the PropertySection_Type element: the key/value properties given to the guest.
   /// </summary>
   public class OvfPropertySection : OvfEnvironmentSection
   {
      private PropertySection_TypeProperty[] _property;
      private XmlElement[] _any;

      internal OvfPropertySection(PropertySection_Type schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         PropertySection_Type schemaObject = (PropertySection_Type)schemaObjectData;
         // A missing Property array leaves _property unassigned; otherwise each schema property
         // gets one view, in the same order.
         if (schemaObject.Property != null)
         {
            _property = new PropertySection_TypeProperty[schemaObject.Property.Length];
            for (int i = 0; i < schemaObject.Property.Length; i++)
            {
               // Inside this namespace the unqualified name binds to the view type ahead of the
               // using directive; the write side spells out the schema type with its namespace.
               _property[i] = ConvertFromSchemaObject<PropertySection_TypeProperty>(schemaObject.Property[i], client);
            }
         }
         _any = schemaObject.Any;
         AfterUpdateFromServer();
      }

      public OvfPropertySection()
      {
      }

      public PropertySection_TypeProperty[] Property
      {
         get { return _property; }
         set { _property = value; }
      }

      public XmlElement[] Any
      {
         get { return _any; }
         set { _any = value; }
      }

      internal override object GetSchemaObject()
      {
         PropertySection_Type schemaObject = new PropertySection_Type();
         schemaObject.AnyAttr = this.AnyAttr;
         // Every element must be non-null, since a null entry throws NullReferenceException at its
         // GetSchemaObject call.
         if (this.Property != null)
         {
            schemaObject.Property = new EvteTo.VimAutomation.Cloud.Schema.PropertySection_TypeProperty[this.Property.Length];
            for (int i = 0; i < this.Property.Length; i++)
            {
               schemaObject.Property[i] = (EvteTo.VimAutomation.Cloud.Schema.PropertySection_TypeProperty)this.Property[i].GetSchemaObject();
            }
         }
         schemaObject.Any = this.Any;
         return schemaObject;
      }
   }
}
