using System;

using System.Xml;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Port group backing for a vCloud network pool.
   /// 
   /// This class is one of the derived classes of VELLATRONetworkPool. See VELLATRONetworkPool documentation
   /// for common properties.
   /// 
   /// Please see the vCloud SDK documentation for more information on Port group backing for a vCloud network pool.
   /// </summary>
   /// <seealso cref="EvteTo.VimAutomation.Cloud.Views.Entity">Entity</seealso>
   public class PortGroupPool : VELLATRONetworkPool
   {
      /// <summary>
      /// Each field mirrors one element of the schema type; the constructor that takes a schema
      /// object fills them, and the two public constructors leave them null.
      /// </summary>
      private VimObjectRefs _portGroupRefs;
      private Reference _vimServer;
      /// <summary>
      /// Null means the server sent no count, which is different from a count of zero; the schema
      /// flag UsedNetworksCountSpecified carries that difference over the wire.
      /// </summary>
      private Nullable<int> _usedNetworksCount;
      
      
      /// <summary>
      /// Constructor for the PortGroupPool class.  Meant for internal use only.
      /// </summary>
      /// <param name="PortGroupPool">Schema object to base this object on.</param>
      /// <param name="Client">Client object used to request the server.</param>
      /// <returns>void</returns>
      /// <exception cref="System.Xml.XmlException">If there is a XML parsing error</exception>
      /// <exception cref="System.Exception">If there is some other error</exception>
      internal PortGroupPool(EvteTo.VimAutomation.Cloud.Schema.PortGroupPoolType schemaObject, CloudClient client)
         : base((EvteTo.VimAutomation.Cloud.Schema.VELLATRONetworkPoolType)schemaObject, (EvteTo.VimAutomation.Cloud.Views.CloudClient)client)
      {
         // The base constructor has already run the base populate step, so this call runs it again
         // and then adds the pool-specific fields.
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
         // The base class fills the common entity fields first; this method only adds what a port
         // group pool has on top of them.
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.PortGroupPoolType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.PortGroupPoolType)schemaObjectData;
         this._portGroupRefs = SchemaConvertable.ConvertFromSchemaObject<VimObjectRefs>(schemaObject.PortGroupRefs, client);
         this._vimServer = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.VimServer, client);
         // When the flag is false the field is not touched, so a pool that is refreshed keeps any
         // count it held before instead of being reset to null.
         if (schemaObject.UsedNetworksCountSpecified)
         {
            this._usedNetworksCount = schemaObject.UsedNetworksCount;
         }
         // Called only once every field is assigned, so anything reacting to the refresh sees the
         // whole object and never a half-filled one.
         this.AfterUpdateFromServer();
         return;
      }


      /// <summary>
      /// Meant for internal use only.
      /// </summary>
      public PortGroupPool(string href, CloudClient client)
         : base(href, client)
      {
         return;
      }

      /// <summary>
      /// Meant for internal use only.
      /// </summary>
      public PortGroupPool()
      {
         return;
      }

      /// <summary>
      /// A list of references to the port groups backing this network pool.This property is required.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public VimObjectRefs PortGroupRefs
      {
         set
         {
            this._portGroupRefs = value;
            return;
         }
         get
         {
            return this._portGroupRefs;
         }
      }

      /// <summary>
      /// A reference to the vCenter server that hosts this port group backing.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public Reference VimServer
      {
         set
         {
            this._vimServer = value;
            return;
         }
         get
         {
            return this._vimServer;
         }
      }

      /// <summary>
      /// .Number of networks in use on top of this network pool.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public Nullable<int> UsedNetworksCount
      {
         set
         {
            this._usedNetworksCount = value;
            return;
         }
         get
         {
            return this._usedNetworksCount;
         }
      }

      /// <summary>
      /// Builds a new schema object from the current property values, so local edits are included;
      /// null references are left unset instead of being sent as empty elements.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.PortGroupPoolType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.PortGroupPoolType();
         schemaObject.id = this.Id;
         // A null Status sets statusSpecified to false, and the serializer then leaves the status
         // element out instead of writing zero.
         if (this.Status.HasValue)
         {
            schemaObject.status = this.Status.Value;
            schemaObject.statusSpecified = true;
         }
         else
         {
            schemaObject.statusSpecified = false;
         }
         schemaObject.name = this.Name;
         schemaObject.type = this.Type;
         schemaObject.href = this.Href;
         // This is a direct cast of the base AnyAttr value, so the base value must already be an
         // XmlAttribute array or null, or the cast throws at runtime.
         schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            // A new array is built of the same length, and each entry is converted to its schema
            // form in the same order.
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
         schemaObject.Description = this.Description;
         if (this.Tasks != null)
         {
            schemaObject.Tasks = (EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType)this.Tasks.GetSchemaObject();
         }
         if (this.Files != null)
         {
            schemaObject.Files = (EvteTo.VimAutomation.Cloud.Schema.FilesListType)this.Files.GetSchemaObject();
         }
         if (this.PortGroupRefs != null)
         {
            // The cast assumes that VimObjectRefs converts to a plain array of refs instead of to
            // a wrapper type.
            schemaObject.PortGroupRefs = (EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType[])this.PortGroupRefs.GetSchemaObject();
         }
         if (this.VimServer != null)
         {
            schemaObject.VimServer = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.VimServer.GetSchemaObject();
         }
         // The Specified flag has to follow HasValue; if it were left true with no value, a count
         // of 0 would be sent to the server.
         if (this.UsedNetworksCount.HasValue)
         {
            schemaObject.UsedNetworksCount = this.UsedNetworksCount.Value;
            schemaObject.UsedNetworksCountSpecified = true;
         }
         else
         {
            schemaObject.UsedNetworksCountSpecified = false;
         }
         return schemaObject;
      }
   }
}
