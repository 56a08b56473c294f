using System;
using System.Xml;

using System.Runtime.CompilerServices;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Parameters required to prepare a vCloud host.
   /// </summary>
   public class PrepareHostParams : SchemaConvertable
   {
      /// <summary>
      /// Both values are held as plain strings and are sent as they are by GetSchemaObject.
      /// </summary>
      private string _username;
      private string _password;     
      /// <summary>
      /// Constructor for the PrepareHostParams class.  Meant for internal use only.
      /// </summary>
      /// <param name="schemaObject">Schema object to base this object on.</param>
      /// <param name="Client">Client object used to request the server.</param>
      /// <returns>void</returns>
      /// <exception cref="System.Xml.XmlException">If there is a XML parsing error</exception>
      /// <exception cref="System.Exception">If there is some other error</exception>
      internal PrepareHostParams(EvteTo.VimAutomation.Cloud.Schema.PrepareHostParamsType schemaObject, CloudClient client)
         : base((object)schemaObject, (EvteTo.VimAutomation.Cloud.Views.CloudClient)client)
      {
         // The base constructor gets the schema object as a plain object; all field parsing
         // happens in the populate step below.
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
         // The base populate step runs before the cast, so a schema object of the wrong type has
         // already gone through the base class by the time the cast throws.
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.PrepareHostParamsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.PrepareHostParamsType)schemaObjectData;
         //Username
         this._username = schemaObject.Username;
         //Password
         this._password = schemaObject.Password;
         // Runs after both credentials are set, so anything hooked to the refresh sees the
         // username and password together.
         this.AfterUpdateFromServer();
         return;
      }


      /// <summary>
      /// Meant for internal use only.
      /// </summary>
      public PrepareHostParams()
      {
         return;
      }

      /// <summary>
      /// Username used to connect to the vCloud host.This property is required.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public string Username
      {
         set
         {
            this._username = value;
            return;
         }
         get
         {
            return this._username;
         }
      }

      /// <summary>
      /// Password used to connect to the vCloud host.This property is required.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public string Password
      {
         set
         {
            this._password = value;
            return;
         }
         get
         {
            return this._password;
         }
      }

      /// <summary>
      /// Both fields are copied even when they are null; leaving out a required element is not
      /// checked here and is left to the server.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.PrepareHostParamsType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.PrepareHostParamsType();
         //Username
         schemaObject.Username = this.Username;
         //Password
         schemaObject.Password = this.Password;
         return schemaObject;
      }
   }
}
