/*
 * Describes a serial port configuration, mapping status, direction, service URI and three boolean
 * settings between this view and SerialPortConfigType. PopulateFromSchemaObject copies the schema
 * fields in, and GetSchemaObject builds a new schema object from the current properties. Only
 * StartConnected is optional: it is a nullable boolean tied to StartConnectedSpecified.
 * AllowGuestControl and YieldOnPoll are plain booleans copied in both directions without any
 * check.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
namespace EvteTo.VimAutomation.Cloud.Views {
   public class SerialPortConfig : VCloudExtensible  {
      
      private string _status;
      /// <summary>
      /// Null means the schema did not specify a value; this is the only setting here with a
      /// Specified companion.
      /// </summary>
      private Nullable<bool> _startConnected;
      private bool _allowGuestControl;
      private string _direction;
      private string _serviceUri;
      private bool _yieldOnPoll;

      internal SerialPortConfig(SerialPortConfigType schemaObject, CloudClient client)
         :base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         var schemaObject = (SerialPortConfigType)schemaObjectData;
         _status = schemaObject.Status;
         // When StartConnectedSpecified is false, the previous _startConnected value is kept
         // rather than reset to null.
         if (schemaObject.StartConnectedSpecified) {
            _startConnected = schemaObject.StartConnected;
         }
         // AllowGuestControl and YieldOnPoll are copied with no Specified check, so the schema's
         // value is taken as it stands.
         _allowGuestControl = schemaObject.AllowGuestControl;
         _direction = schemaObject.Direction;
         _serviceUri = schemaObject.ServiceUri;
         _yieldOnPoll = schemaObject.YieldOnPoll;
         AfterUpdateFromServer();
      }


      public SerialPortConfig(){}


      public string Status{
         get {
            return _status;
         }
         set {
            _status = value;
         }
      }


      public Nullable<bool> StartConnected{
         get {
            return _startConnected;
         }
         set {
            _startConnected = value;
         }
      }


      public bool AllowGuestControl{
         get {
            return _allowGuestControl;
         }
         set {
            _allowGuestControl = value;
         }
      }


      public string Direction{
         get {
            return _direction;
         }
         set {
            _direction = value;
         }
      }


      public string ServiceUri{
         get {
            return _serviceUri;
         }
         set {
            _serviceUri = value;
         }
      }


      public bool YieldOnPoll{
         get {
            return _yieldOnPoll;
         }
         set {
            _yieldOnPoll = value;
         }
      }

      internal override Object GetSchemaObject() {
         var schemaObject = new SerialPortConfigType();
         schemaObject.AnyAttr = AnyAttr;
         if (VCloudExtension != null) {
            schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
            for (int i = 0; i < VCloudExtension.Length; ++i) {
               schemaObject.VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
            }
         }
         schemaObject.Status = Status;
         // A null StartConnected clears StartConnectedSpecified, so the value is omitted. A value
         // of true or false sets the flag to true.
         if (StartConnected != null) {
            schemaObject.StartConnected = StartConnected.Value;
            schemaObject.StartConnectedSpecified = true;
         } else {
            schemaObject.StartConnectedSpecified = false;
         }
         schemaObject.AllowGuestControl = AllowGuestControl;
         schemaObject.Direction = Direction;
         schemaObject.ServiceUri = ServiceUri;
         schemaObject.YieldOnPoll = YieldOnPoll;
         return schemaObject;
      }
   }
}
