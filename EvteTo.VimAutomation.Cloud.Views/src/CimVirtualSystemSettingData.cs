/*
 * Turns a VSSD_Type schema object into a view whose typed CIM properties callers can read and
 * change. The schema constructor hands the object to the base class and then to
 * PopulateFromSchemaObject. That method lets the base class read the object first, then converts
 * each scalar member through ConvertFromSchemaObject with the same client. It also rebuilds the
 * Notes array element by element and takes Any and AnyAttr over by reference.
 * AfterUpdateFromServer runs only after every field is set, so whatever it does sees the finished
 * object.
 */
using System;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// View of the CIM virtual system setting data (the System element of a virtual hardware
   /// section). OvfVSSD writes it back to its schema object.
   /// </summary>
   public class CimVirtualSystemSettingData : SchemaConvertable
   {
      /// <summary>
      /// Leaves every field at its default, Notes included, for callers that set the properties
      /// themselves.
      /// </summary>
      public CimVirtualSystemSettingData()
      {
      }

      /// <summary>
      /// Internal, so only code in this assembly builds the view from a schema object; the base
      /// constructor receives the same object before any field here is filled.
      /// </summary>
      internal CimVirtualSystemSettingData(EvteTo.VimAutomation.Cloud.Schema.VSSD_Type schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         // The call is virtual, so for a subclass it runs the subclass override, which reaches
         // this method again through its base call.
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         // Runs before the cast, so the base class reads the object first; an argument that is not
         // a VSSD_Type throws InvalidCastException on the next line.
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.VSSD_Type schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VSSD_Type)schemaObjectData;
         // Each member is converted on its own with the same client, and no conversion depends on
         // another, so the order of these assignments carries no meaning.
         _automaticRecoveryAction = ConvertFromSchemaObject<CimAutomaticRecoveryAction>(schemaObject.AutomaticRecoveryAction, client);
         _automaticShutdownAction = ConvertFromSchemaObject<CimAutomaticShutdownAction>(schemaObject.AutomaticShutdownAction, client);
         _automaticStartupAction = ConvertFromSchemaObject<CimAutomaticStartupAction>(schemaObject.AutomaticStartupAction, client);
         _automaticStartupActionDelay = ConvertFromSchemaObject<CimDateTime>(schemaObject.AutomaticStartupActionDelay, client);
         _automaticStartupActionSequenceNumber = ConvertFromSchemaObject<CimUnsignedShort>(schemaObject.AutomaticStartupActionSequenceNumber, client);
         _caption = ConvertFromSchemaObject<CimVSSDCaption>(schemaObject.Caption, client);
         _changeableType = ConvertFromSchemaObject<CimVSSDChangeable>(schemaObject.ChangeableType, client);
         _configurationDataRoot = ConvertFromSchemaObject<CimString>(schemaObject.ConfigurationDataRoot, client);
         _configurationFile = ConvertFromSchemaObject<CimString>(schemaObject.ConfigurationFile, client);
         _configurationID = ConvertFromSchemaObject<CimString>(schemaObject.ConfigurationID, client);
         _configurationName = ConvertFromSchemaObject<CimString>(schemaObject.ConfigurationName, client);
         _creationTime = ConvertFromSchemaObject<CimDateTime>(schemaObject.CreationTime, client);
         _description = ConvertFromSchemaObject<CimString>(schemaObject.Description, client);
         _elementName = ConvertFromSchemaObject<CimString>(schemaObject.ElementName, client);
         _generation = ConvertFromSchemaObject<CimUnsignedLong>(schemaObject.Generation, client);
         _instanceID = ConvertFromSchemaObject<CimString>(schemaObject.InstanceID, client);
         _logDataRoot = ConvertFromSchemaObject<CimString>(schemaObject.LogDataRoot, client);
         // When the schema has no Notes the field is not assigned at all: it stays null on a new
         // object and keeps its earlier array when an object is populated again.
         if (schemaObject.Notes != null)
         {
            // A fresh array of the same length keeps positions: schema notes [a, b, c] become a
            // three-element array whose element 1 is the converted b.
            _notes = new CimString[schemaObject.Notes.Length];
            for (int i = 0; i < schemaObject.Notes.Length; i++)
               _notes[i] = ConvertFromSchemaObject<CimString>(schemaObject.Notes[i], client);
         }
         _recoveryFile = ConvertFromSchemaObject<CimString>(schemaObject.RecoveryFile, client);
         _snapshotDataRoot = ConvertFromSchemaObject<CimString>(schemaObject.SnapshotDataRoot, client);
         _suspendDataRoot = ConvertFromSchemaObject<CimString>(schemaObject.SuspendDataRoot, client);
         _swapFileDataRoot = ConvertFromSchemaObject<CimString>(schemaObject.SwapFileDataRoot, client);
         _virtualSystemIdentifier = ConvertFromSchemaObject<CimString>(schemaObject.VirtualSystemIdentifier, client);
         _virtualSystemType = ConvertFromSchemaObject<CimString>(schemaObject.VirtualSystemType, client);
         // The array and the collection are shared, not copied: replacing an element of Any or
         // adding to AnyAttr also changes the schema object's data.
         _any = schemaObject.Any;
         _anyAttr = schemaObject.AnyAttr;
         // Runs last, after every field above has its new value.
         AfterUpdateFromServer();
      }

      private CimAutomaticRecoveryAction _automaticRecoveryAction;
      /// <summary>
      /// Every property below is a plain wrapper: the setter stores the given reference as it is,
      /// with no null check, copy or conversion.
      /// </summary>
      public CimAutomaticRecoveryAction AutomaticRecoveryAction
      {
         get { return _automaticRecoveryAction; }
         set { _automaticRecoveryAction = value; }
      }

      private CimAutomaticShutdownAction _automaticShutdownAction;
      public CimAutomaticShutdownAction AutomaticShutdownAction
      {
         get { return _automaticShutdownAction; }
         set { _automaticShutdownAction = value; }
      }

      private CimAutomaticStartupAction _automaticStartupAction;
      public CimAutomaticStartupAction AutomaticStartupAction
      {
         get { return _automaticStartupAction; }
         set { _automaticStartupAction = value; }
      }

      private CimDateTime _automaticStartupActionDelay;
      public CimDateTime AutomaticStartupActionDelay
      {
         get { return _automaticStartupActionDelay; }
         set { _automaticStartupActionDelay = value; }
      }

      private CimUnsignedShort _automaticStartupActionSequenceNumber;
      public CimUnsignedShort AutomaticStartupActionSequenceNumber
      {
         get { return _automaticStartupActionSequenceNumber; }
         set { _automaticStartupActionSequenceNumber = value; }
      }

      private CimVSSDCaption _caption;
      public CimVSSDCaption Caption
      {
         get { return _caption; }
         set { _caption = value; }
      }

      private CimVSSDChangeable _changeableType;
      public CimVSSDChangeable ChangeableType
      {
         get { return _changeableType; }
         set { _changeableType = value; }
      }

      private CimString _configurationDataRoot;
      public CimString ConfigurationDataRoot
      {
         get { return _configurationDataRoot; }
         set { _configurationDataRoot = value; }
      }

      private CimString _configurationFile;
      public CimString ConfigurationFile
      {
         get { return _configurationFile; }
         set { _configurationFile = value; }
      }

      private CimString _configurationID;
      public CimString ConfigurationID
      {
         get { return _configurationID; }
         set { _configurationID = value; }
      }

      private CimString _configurationName;
      public CimString ConfigurationName
      {
         get { return _configurationName; }
         set { _configurationName = value; }
      }

      private CimDateTime _creationTime;
      public CimDateTime CreationTime
      {
         get { return _creationTime; }
         set { _creationTime = value; }
      }

      private CimString _description;
      public CimString Description
      {
         get { return _description; }
         set { _description = value; }
      }

      private CimString _elementName;
      public CimString ElementName
      {
         get { return _elementName; }
         set { _elementName = value; }
      }

      private CimUnsignedLong _generation;
      public CimUnsignedLong Generation
      {
         get { return _generation; }
         set { _generation = value; }
      }

      private CimString _instanceID;
      public CimString InstanceID
      {
         get { return _instanceID; }
         set { _instanceID = value; }
      }

      private CimString _logDataRoot;
      public CimString LogDataRoot
      {
         get { return _logDataRoot; }
         set { _logDataRoot = value; }
      }

      /// <summary>
      /// Null when the server sent no notes; otherwise one converted entry per schema note, in the
      /// same order.
      /// </summary>
      private CimString[] _notes;
      public CimString[] Notes
      {
         get { return _notes; }
         set { _notes = value; }
      }

      private CimString _recoveryFile;
      public CimString RecoveryFile
      {
         get { return _recoveryFile; }
         set { _recoveryFile = value; }
      }

      private CimString _snapshotDataRoot;
      public CimString SnapshotDataRoot
      {
         get { return _snapshotDataRoot; }
         set { _snapshotDataRoot = value; }
      }

      private CimString _suspendDataRoot;
      public CimString SuspendDataRoot
      {
         get { return _suspendDataRoot; }
         set { _suspendDataRoot = value; }
      }

      private CimString _swapFileDataRoot;
      public CimString SwapFileDataRoot
      {
         get { return _swapFileDataRoot; }
         set { _swapFileDataRoot = value; }
      }

      private CimString _virtualSystemIdentifier;
      public CimString VirtualSystemIdentifier
      {
         get { return _virtualSystemIdentifier; }
         set { _virtualSystemIdentifier = value; }
      }

      private CimString _virtualSystemType;
      public CimString VirtualSystemType
      {
         get { return _virtualSystemType; }
         set { _virtualSystemType = value; }
      }

      private XmlElement[] _any;
      public XmlElement[] Any
      {
         get { return _any; }
         set { _any = value; }
      }

      private XmlAttributeCollection _anyAttr;
      public XmlAttributeCollection AnyAttr
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }
   }
}
