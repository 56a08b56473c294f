/*
 * Mirrors a notification sent by the cloud: its type, event id, links, entity links, timestamp and
 * outcome. PopulateFromSchemaObject runs the base population, copies the scalar fields, converts
 * each Link and EntityLink into its own view object and then calls AfterUpdateFromServer.
 * GetSchemaObject reverses this, converting each nested view back through its own GetSchemaObject
 * and writing the inherited AnyAttr and extension data. The class has no REST calls of its own.
 */
using System;

using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public class Notification : VCloudExtensible
   {
      internal Notification(EvteTo.VimAutomation.Cloud.Schema.NotificationType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         EvteTo.VimAutomation.Cloud.Schema.NotificationType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.NotificationType)schemaObjectData;
         #region Convert Properties
         {
            this._type = schemaObject.type;
            this._eventId = schemaObject.eventId;
            // A null Link array on the schema object leaves _link unchanged; a non-null one is
            // replaced by a new array of the same length with each element converted.
            if (schemaObject.Link != null)
            {
               this._link = new Link[schemaObject.Link.Length];
               for (int i = 0; i < schemaObject.Link.Length; i++)
               {
                  this._link[i] = ConvertFromSchemaObject<Link>(schemaObject.Link[i], client);
               }
            }
            if (schemaObject.EntityLink != null)
            {
               this._entityLink = new EntityLink[schemaObject.EntityLink.Length];
               for (int i = 0; i < schemaObject.EntityLink.Length; i++)
               {
                  this._entityLink[i] = ConvertFromSchemaObject<EntityLink>(schemaObject.EntityLink[i], client);
               }
            }
            // Timestamp and OperationSuccess are value types copied directly, so when the schema
            // object does not carry them they arrive as its defaults.
            this._timestamp = schemaObject.Timestamp;
            this._operationSuccess = schemaObject.OperationSuccess;
         }
         #endregion

         AfterUpdateFromServer();
      }

      /// <summary>
      /// Leaves Link and EntityLink null and Timestamp at DateTime.MinValue, which GetSchemaObject
      /// then sends as they are.
      /// </summary>
      public Notification()
      {
      }
#region properties
      private string _type;
      public string Type
      {
         get { return _type; }
         set
         {
            _type = value;
         }
      }

      private string _eventId;
      public string EventId
      {
         get { return _eventId; }
         set
         {
            _eventId = value;
         }
      }

      private LinkCollection _link;
      public LinkCollection Link
      {
         get { return _link; }
         set
         {
            _link = value;
         }
      }

      private EntityLink[] _entityLink;
      public EntityLink[] EntityLink
      {
         get { return _entityLink; }
         set
         {
            _entityLink = value;
         }
      }

      private DateTime _timestamp;
      public DateTime Timestamp
      {
         get { return _timestamp; }
         set
         {
            _timestamp = value;
         }
      }

      private bool _operationSuccess;
      public bool OperationSuccess
      {
         get { return _operationSuccess; }
         set
         {
            _operationSuccess = value;
         }
      }
#endregion
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.NotificationType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.NotificationType();
         
         #region Copy Properties
         {
            // Scalar fields are written first; the nested arrays below are rebuilt as new schema
            // arrays rather than reused.
            schemaObject.eventId = this.EventId;
            schemaObject.type = this.Type;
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
            if (this.Link != null)
            {
               schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
               for (int i = 0; i < this.Link.Length; i++)
               {
                  schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();
               }
            }
            // Entity links convert the same way as links; a null EntityLink leaves the schema
            // array unset.
            if (this.EntityLink != null)
            {
               schemaObject.EntityLink = new EvteTo.VimAutomation.Cloud.Schema.EntityLinkType[this.EntityLink.Length];
               for (int i = 0; i < this.EntityLink.Length; i++)
               {
                  schemaObject.EntityLink[i] = (EvteTo.VimAutomation.Cloud.Schema.EntityLinkType)this.EntityLink[i].GetSchemaObject();
               }
            }
            // Timestamp and OperationSuccess are always written, even when they were never set on
            // the view.
            schemaObject.Timestamp = this.Timestamp;
            schemaObject.OperationSuccess = this.OperationSuccess;
         }
         #endregion

         return schemaObject;
      }
   }
}
