/*
 * Holds license data and converts it to and from LicenseType: a serial number, an optional VM
 * count, an expiry date, validity and expiry flags, and a nested metrics block.
 * PopulateFromSchemaObject fills the fields from a received schema object, and GetSchemaObject
 * builds one for sending. UpdateViewData refreshes this instance with a GET. UpdateServerData PUTs
 * the current state and returns a new License built from the reply.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public partial class License : Resource
   {
      // Serialized fields
      private string _serialNumber;
      /// <summary>
      /// Optional values are nullable so a missing value differs from 0 or false; bool? lets
      /// ValidSerial and Expired be true, false or unknown.
      /// </summary>
      private int? _licensedVMCount;
      private DateTime? _expirationDate;
      private bool? _validSerial;
      private bool? _expired;
      private LicenseMetricsInfo _licenseMetricsInfo;


      # region Public Constructors

      /// <summary>
      /// Builds the view from a received schema object by running PopulateFromSchemaObject after
      /// the base constructor.
      /// </summary>
      internal License(LicenseType schemaObject, CloudClient client) 
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      #endregion

      /// <summary>
      /// Requires a LicenseType. Optional values are copied only when their Specified flag is set
      /// and otherwise keep their current value. The metrics block is converted with the same
      /// client before AfterUpdateFromServer runs.
      /// </summary>
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         // Cast to schema type for this object so we can extract field values
         LicenseType schemaObject = (LicenseType)schemaObjectData;

         _serialNumber = schemaObject.SerialNumber;
         if (schemaObject.LicensedVMCountSpecified) _licensedVMCount = schemaObject.LicensedVMCount;
         if (schemaObject.ExpirationDateSpecified) _expirationDate = schemaObject.ExpirationDate;
         // For example, ExpiredSpecified true with Expired false sets _expired to false, while
         // ExpiredSpecified false leaves it null on a newly built object.
         if (schemaObject.ValidSerialSpecified) _validSerial = schemaObject.ValidSerial;
         if (schemaObject.ExpiredSpecified) _expired = schemaObject.Expired;
         _licenseMetricsInfo = SchemaConvertable.ConvertFromSchemaObject<LicenseMetricsInfo>(schemaObject.LicenseMetricsInfo, client);


         AfterUpdateFromServer();
      }
      #region Constructors

      public License(string href, CloudClient client)
         : base(href, client)
      {
      }

      public License() : base() { }

      #endregion


      #region Serialized Properties

       public string SerialNumber { get { return _serialNumber; } set { _serialNumber = value; } }
       public int? LicensedVMCount { get { return _licensedVMCount; } set { _licensedVMCount = value; } }
       public DateTime? ExpirationDate { get { return _expirationDate; } set { _expirationDate = value; } }
       public bool? ValidSerial { get { return _validSerial; } set { _validSerial = value; } }
       public bool? Expired { get { return _expired; } set { _expired = value; } }
       public LicenseMetricsInfo LicenseMetricsInfo { get { return _licenseMetricsInfo; } set { _licenseMetricsInfo = value; } }

      #endregion

      #region Internal/Private Methods

      /// <summary>
      /// Builds a new LicenseType from the current state. It copies the common resource data and
      /// the converted extensions and links, then the serial number and the optional values with
      /// their Specified flags. The metrics block is added only when it is not null.
      /// </summary>
      internal override Object GetSchemaObject()
      {
         LicenseType schemaObject = new LicenseType();

         // Set the ivars
         schemaObject.type = base.Type;
         schemaObject.href = base.Href;
         schemaObject.AnyAttr = (System.Xml.XmlAttribute[])base.AnyAttr;
         if (this.VCloudExtension != null)
         {
            schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         if (this.Link != null)
         {
            schemaObject.Link = new LinkType[this.Link.Length];
            for (int i = 0; i < this.Link.Length; i++)
            {
               schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
         }
         schemaObject.SerialNumber = this.SerialNumber;

         // LicensedVMCount 25 gives LicensedVMCount 25 with LicensedVMCountSpecified true; null
         // gives Specified false and leaves the count unassigned.
         if (this.LicensedVMCount.HasValue)
         {
            schemaObject.LicensedVMCount = this.LicensedVMCount.Value;
            schemaObject.LicensedVMCountSpecified = true;
         }
         else
         {
            schemaObject.LicensedVMCountSpecified = false;
         }

         if (this.ExpirationDate.HasValue)
         {
            schemaObject.ExpirationDate = this.ExpirationDate.Value;
            schemaObject.ExpirationDateSpecified = true;
         }
         else
         {
            schemaObject.ExpirationDateSpecified = false;
         }

         if (this.ValidSerial.HasValue)
         {
            schemaObject.ValidSerial = this.ValidSerial.Value;
            schemaObject.ValidSerialSpecified = true;
         }
         else
         {
            schemaObject.ValidSerialSpecified = false;
         }

         if (this.Expired.HasValue)
         {
            schemaObject.Expired = this.Expired.Value;
            schemaObject.ExpiredSpecified = true;
         }
         else
         {
            schemaObject.ExpiredSpecified = false;
         }

         if (this.LicenseMetricsInfo != null)
         {
             schemaObject.LicenseMetricsInfo = (LicenseMetricsInfoType)this.LicenseMetricsInfo.GetSchemaObject();
         }

         return schemaObject;
      }

      #endregion

      #region Helper/Update Methods


      /// <summary>
      /// GETs the license from GetHref and repopulates this instance. A failed request is rethrown
      /// through ExceptionUtil.ConvertException before any field changes.
      /// </summary>
      public override void UpdateViewData()
      {
         LicenseType xmlRepresentation;
         try
         {
            xmlRepresentation = this.Client.RestClient.GetForObject<LicenseType>(GetHref());
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, this.Client);
         }
         PopulateFromSchemaObject(xmlRepresentation, Client);
      }


      /// <summary>
      /// PUTs the current state to Href and returns a new License built from the server's reply;
      /// this instance keeps its values.
      /// </summary>
      public License UpdateServerData()
      {

         LicenseType schemaObject = (LicenseType)GetSchemaObject();

         BeforeUpdateServerData(schemaObject);                            

         // The callback serializes the schema object as LicenseType with the client's message
         // converters, and the extractor reads the reply back into LicenseType.
         HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(schemaObject, typeof(LicenseType), this.Client.RestClient.MessageConverters);
         MessageConverterResponseExtractor<LicenseType> responseExtractor = new MessageConverterResponseExtractor<LicenseType>(this.Client.RestClient.MessageConverters);

         LicenseType responseObject;
         try
         {
            responseObject = this.Client.RestClient.Execute<LicenseType>(this.Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);

         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, this.Client);
         }

         License returnValue = new License(responseObject, this.Client);
         return returnValue;
      }
      #endregion
   }
}
