using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <Summary>
   ///  <para>
   ///   Data object for CimString values
   ///  </para>
   /// </Summary>
   public class CimString : SchemaConvertable
   {
      // Empty constructor
      public CimString() {}

      // Any additional XML Attributes for this type
      private XmlAttributeCollection _anyAttr;
      public XmlAttributeCollection AnyAttr
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }

      private string _value;
      public string Value
      {
         get { return _value; }
         set { _value = value; }
      }

      // Constructor for internal use only
      internal CimString(EvteTo.VimAutomation.Cloud.Schema.cimString schemaObject, CloudClient client)
         : base (schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.cimString d = (EvteTo.VimAutomation.Cloud.Schema.cimString)schemaObjectData;
         _anyAttr = d.AnyAttr;
         Value = d.Value;
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.cimString()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }

      public override string ToString()
      {
          return Value;
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for CimAnySimple values
   ///  </para>
   /// </Summary>
   public class CimAnySimple : SchemaConvertable
   {
      // Empty constructor
      public CimAnySimple() {}

      // Any additional XML Attributes for this type
      private XmlAttributeCollection _anyAttr;
      public XmlAttributeCollection AnyAttr
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }

      private string _value;
      public string Value
      {
         get { return _value; }
         set { _value = value; }
      }

      // Constructor for internal use only
      internal CimAnySimple(EvteTo.VimAutomation.Cloud.Schema.cimAnySimpleType schemaObject, CloudClient client)
         : base (schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.cimAnySimpleType d = (EvteTo.VimAutomation.Cloud.Schema.cimAnySimpleType)schemaObjectData;
         _anyAttr = d.AnyAttr;
         Value = d.Value;
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.cimAnySimpleType()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }

      public override string ToString()
      {
          return Value;
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for CimUnsignedShort values
   ///  </para>
   /// </Summary>
   public class CimUnsignedShort : SchemaConvertable
   {
      // Empty constructor
      public CimUnsignedShort() {}

      // Any additional XML Attributes for this type
      private XmlAttributeCollection _anyAttr;
      public XmlAttributeCollection AnyAttr
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }

      private ushort _value;
      public ushort Value
      {
         get { return _value; }
         set { _value = value; }
      }

      // Constructor for internal use only
      internal CimUnsignedShort(EvteTo.VimAutomation.Cloud.Schema.cimUnsignedShort schemaObject, CloudClient client)
         : base (schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.cimUnsignedShort d = (EvteTo.VimAutomation.Cloud.Schema.cimUnsignedShort)schemaObjectData;
         _anyAttr = d.AnyAttr;
         Value = d.Value;
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.cimUnsignedShort()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }

      public override string ToString()
      {
          return Value.ToString();
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for CimDateTime values (a date, a time or an interval, kept as its elements)
   ///  </para>
   /// </Summary>
   public class CimDateTime : SchemaConvertable
   {
      // Empty constructor
      public CimDateTime() {}

      // Any additional XML Attributes for this type
      private XmlAttributeCollection _anyAttr;
      public XmlAttributeCollection AnyAttr
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }

      // The date, time or interval elements
      private System.Xml.XmlElement[] _any;
      public System.Xml.XmlElement[] Any
      {
         get { return _any; }
         set { _any = value; }
      }

      // Constructor for internal use only
      internal CimDateTime(EvteTo.VimAutomation.Cloud.Schema.cimDateTime schemaObject, CloudClient client)
         : base (schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.cimDateTime d = (EvteTo.VimAutomation.Cloud.Schema.cimDateTime)schemaObjectData;
         _anyAttr = d.AnyAttr;
         _any = d.Any;
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.cimDateTime()
         {
            AnyAttr = AnyAttr,
            Any = Any
         };
      }

      // The text of the date, time or interval element
      public override string ToString()
      {
          return (Any != null && Any.Length > 0) ? Any[0].InnerText : null;
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for the RASD Caption element (Caption)
   ///  </para>
   /// </Summary>
   public class CimCaption : CimString
   {
      // Empty constructor
      public CimCaption() {}

      // Constructor for internal use only
      internal CimCaption(EvteTo.VimAutomation.Cloud.Schema.Caption schemaObject, CloudClient client)
         : base ((EvteTo.VimAutomation.Cloud.Schema.cimString)schemaObject, client) {
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.Caption()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for the RASD ChangeableType element (ChangeableType)
   ///  </para>
   /// </Summary>
   public class CimChangeable : CimUnsignedShort
   {
      // Empty constructor
      public CimChangeable() {}

      // Constructor for internal use only
      internal CimChangeable(EvteTo.VimAutomation.Cloud.Schema.ChangeableType schemaObject, CloudClient client)
         : base ((EvteTo.VimAutomation.Cloud.Schema.cimUnsignedShort)schemaObject, client) {
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.ChangeableType()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for the RASD ConsumerVisibility element (ConsumerVisibility)
   ///  </para>
   /// </Summary>
   public class CimConsumerVisibility : CimAnySimple
   {
      // Empty constructor
      public CimConsumerVisibility() {}

      // Constructor for internal use only
      internal CimConsumerVisibility(EvteTo.VimAutomation.Cloud.Schema.ConsumerVisibility schemaObject, CloudClient client)
         : base ((EvteTo.VimAutomation.Cloud.Schema.cimAnySimpleType)schemaObject, client) {
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.ConsumerVisibility()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for the RASD MappingBehavior element (MappingBehavior)
   ///  </para>
   /// </Summary>
   public class CimMappingBehavior : CimAnySimple
   {
      // Empty constructor
      public CimMappingBehavior() {}

      // Constructor for internal use only
      internal CimMappingBehavior(EvteTo.VimAutomation.Cloud.Schema.MappingBehavior schemaObject, CloudClient client)
         : base ((EvteTo.VimAutomation.Cloud.Schema.cimAnySimpleType)schemaObject, client) {
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.MappingBehavior()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for the RASD ResourceType element (ResourceType1)
   ///  </para>
   /// </Summary>
   public class CimRASDResource : CimAnySimple
   {
      // Empty constructor
      public CimRASDResource() {}

      // Constructor for internal use only
      internal CimRASDResource(EvteTo.VimAutomation.Cloud.Schema.ResourceType1 schemaObject, CloudClient client)
         : base ((EvteTo.VimAutomation.Cloud.Schema.cimAnySimpleType)schemaObject, client) {
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.ResourceType1()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for the VSSD Caption element (Caption1)
   ///  </para>
   /// </Summary>
   public class CimVSSDCaption : CimString
   {
      // Empty constructor
      public CimVSSDCaption() {}

      // Constructor for internal use only
      internal CimVSSDCaption(EvteTo.VimAutomation.Cloud.Schema.Caption1 schemaObject, CloudClient client)
         : base ((EvteTo.VimAutomation.Cloud.Schema.cimString)schemaObject, client) {
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.Caption1()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for the VSSD ChangeableType element (ChangeableType1)
   ///  </para>
   /// </Summary>
   public class CimVSSDChangeable : CimUnsignedShort
   {
      // Empty constructor
      public CimVSSDChangeable() {}

      // Constructor for internal use only
      internal CimVSSDChangeable(EvteTo.VimAutomation.Cloud.Schema.ChangeableType1 schemaObject, CloudClient client)
         : base ((EvteTo.VimAutomation.Cloud.Schema.cimUnsignedShort)schemaObject, client) {
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.ChangeableType1()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for the VSSD AutomaticRecoveryAction element (AutomaticRecoveryAction)
   ///  </para>
   /// </Summary>
   public class CimAutomaticRecoveryAction : CimAnySimple
   {
      // Empty constructor
      public CimAutomaticRecoveryAction() {}

      // Constructor for internal use only
      internal CimAutomaticRecoveryAction(EvteTo.VimAutomation.Cloud.Schema.AutomaticRecoveryAction schemaObject, CloudClient client)
         : base ((EvteTo.VimAutomation.Cloud.Schema.cimAnySimpleType)schemaObject, client) {
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.AutomaticRecoveryAction()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for the VSSD AutomaticShutdownAction element (AutomaticShutdownAction)
   ///  </para>
   /// </Summary>
   public class CimAutomaticShutdownAction : CimAnySimple
   {
      // Empty constructor
      public CimAutomaticShutdownAction() {}

      // Constructor for internal use only
      internal CimAutomaticShutdownAction(EvteTo.VimAutomation.Cloud.Schema.AutomaticShutdownAction schemaObject, CloudClient client)
         : base ((EvteTo.VimAutomation.Cloud.Schema.cimAnySimpleType)schemaObject, client) {
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.AutomaticShutdownAction()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }
   }
   /// <Summary>
   ///  <para>
   ///   Data object for the VSSD AutomaticStartupAction element (AutomaticStartupAction)
   ///  </para>
   /// </Summary>
   public class CimAutomaticStartupAction : CimAnySimple
   {
      // Empty constructor
      public CimAutomaticStartupAction() {}

      // Constructor for internal use only
      internal CimAutomaticStartupAction(EvteTo.VimAutomation.Cloud.Schema.AutomaticStartupAction schemaObject, CloudClient client)
         : base ((EvteTo.VimAutomation.Cloud.Schema.cimAnySimpleType)schemaObject, client) {
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.AutomaticStartupAction()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }
   }
}
