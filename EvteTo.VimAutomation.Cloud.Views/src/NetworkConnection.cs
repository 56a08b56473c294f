/*
 * Maps one network connection between the schema type NetworkConnectionType used on the wire and
 * an editable view object. The internal constructor hands the schema object to
 * PopulateFromSchemaObject, which runs the base population, copies this class's fields and then
 * calls AfterUpdateFromServer. GetSchemaObject goes the other way and builds a new schema object
 * from the current property values, including inherited AnyAttr and extension data. The optional
 * needsCustomization value is carried as a nullable bool on the view and as a value plus a
 * Specified flag on the schema side.
 */
using System;

using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public class NetworkConnection : VCloudExtensible
   {
      /// <summary>
      /// Used when a server response is converted; the base constructor runs first and the fields
      /// are then filled from the same schema object.
      /// </summary>
      internal NetworkConnection(EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionType)schemaObjectData;
         #region Convert Properties
         {
            this._network = schemaObject.network;
            // needsCustomization is only read when the schema marks it as present; if not,
            // _needsCustomization keeps its current value, which is null on a newly built object.
            if (schemaObject.needsCustomizationSpecified)
            {
              this._needsCustomization = schemaObject.needsCustomization;
            }
            // Unlike needsCustomization, these values are copied without a presence check, so an
            // absent index arrives as 0 and an absent IsConnected as false.
            this._networkConnectionIndex = schemaObject.NetworkConnectionIndex;
            this._ipAddress = schemaObject.IpAddress;
            this._externalIpAddress = schemaObject.ExternalIpAddress;
            this._isConnected = schemaObject.IsConnected;
            this._mACAddress = schemaObject.MACAddress;
            this._ipAddressAllocationMode = schemaObject.IpAddressAllocationMode;
         }
         #endregion

         // Runs after every field has been set, so any work it does sees the fully populated
         // object.
         AfterUpdateFromServer();
      }

      /// <summary>
      /// Leaves every field at its default: strings null, NeedsCustomization null,
      /// NetworkConnectionIndex 0 and IsConnected false.
      /// </summary>
      public NetworkConnection()
      {
      }
#region properties
      private string _network;
      public string Network
      {
         get { return _network; }
         set
         {
            _network = value;
         }
      }

      /// <summary>
      /// Nullable so that "not sent" can be told apart from false; GetSchemaObject turns null into
      /// a cleared Specified flag.
      /// </summary>
      private bool? _needsCustomization;
      public bool? NeedsCustomization
      {
         get { return _needsCustomization; }
         set
         {
            _needsCustomization = value;
         }
      }

      private int _networkConnectionIndex;
      public int NetworkConnectionIndex
      {
         get { return _networkConnectionIndex; }
         set
         {
            _networkConnectionIndex = value;
         }
      }

      private string _ipAddress;
      public string IpAddress
      {
         get { return _ipAddress; }
         set
         {
            _ipAddress = value;
         }
      }

      private string _externalIpAddress;
      public string ExternalIpAddress
      {
         get { return _externalIpAddress; }
         set
         {
            _externalIpAddress = value;
         }
      }

      private bool _isConnected;
      public bool IsConnected
      {
         get { return _isConnected; }
         set
         {
            _isConnected = value;
         }
      }

      private string _mACAddress;
      public string MACAddress
      {
         get { return _mACAddress; }
         set
         {
            _mACAddress = value;
         }
      }

      private string _ipAddressAllocationMode;
      public string IpAddressAllocationMode
      {
         get { return _ipAddressAllocationMode; }
         set
         {
            _ipAddressAllocationMode = value;
         }
      }
#endregion
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionType();
         
         #region Copy Properties
         {
            // Example: NeedsCustomization = true gives needsCustomization true with Specified
            // true; null sets only Specified false, so the schema value stays at its default and
            // is treated as absent.
            switch (this.NeedsCustomization.HasValue)
            {
               case true:
                  schemaObject.needsCustomization = this.NeedsCustomization.Value;
                  schemaObject.needsCustomizationSpecified = true;
                  break;

               case false:
                  schemaObject.needsCustomizationSpecified = false;
                  break;
            }
            schemaObject.network = this.Network;
            // Each extension converts itself through its own GetSchemaObject; a null
            // VCloudExtension array stays null on the schema object, and an empty array gives an
            // empty one.
            schemaObject.AnyAttr = this.AnyAttr;
            // copy extension
            if (this.VCloudExtension != null)
            {
               schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
               for (int i = 0; i < this.VCloudExtension.Length; i++)
               {
                  schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
               }
            }
            schemaObject.NetworkConnectionIndex = this.NetworkConnectionIndex;
            schemaObject.IpAddress = this.IpAddress;
            schemaObject.ExternalIpAddress = this.ExternalIpAddress;
            schemaObject.IsConnected = this.IsConnected;
            schemaObject.MACAddress = this.MACAddress;
            schemaObject.IpAddressAllocationMode = this.IpAddressAllocationMode;
         }
         #endregion

         return schemaObject;
      }
   }
}
