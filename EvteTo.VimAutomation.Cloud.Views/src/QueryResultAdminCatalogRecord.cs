/*
 * Holds one admin catalog query result row and converts it to and from
 * QueryResultAdminCatalogRecordType. The internal constructor passes the schema object to the base
 * constructor and then to PopulateFromSchemaObject. That method lets QueryResultRecord fill its
 * own members first, then casts the object, copies every field and calls AfterUpdateFromServer as
 * its final step. GetSchemaObject goes the other way: it builds a fresh schema object from the
 * properties here and from the inherited Id, Href, Type, AnyAttr and Link. The boolean, date and
 * count values travel with a companion Specified flag, so a null property here and a false flag
 * there both mean the value is absent.
 */
using System;
using System.Xml.Serialization;
using Spring.Rest.Client;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.ViCore.Types.V1;


namespace EvteTo.VimAutomation.Cloud.Views
{
public class QueryResultAdminCatalogRecord : QueryResultRecord
{

      private string _org;
      private string _name;
      /// <summary>
      /// Null means no isPublished value was received or set; the same holds for the other nullable
      /// fields below.
      /// </summary>
      private System.Nullable<bool> _isPublished;
      private System.Nullable<bool> _isShared;
      private System.Nullable<System.DateTime> _creationDate;
      private string _orgName;
      private string _ownerName;
      private System.Nullable<int> _numberOfTemplates;
      private System.Nullable<int> _numberOfMedia;
      private string _owner;


     /// <summary>
     /// The argument must be a QueryResultAdminCatalogRecordType. Field copying runs only after the
     /// base constructor has returned.
     /// </summary>
     internal  QueryResultAdminCatalogRecord(QueryResultAdminCatalogRecordType schemaObject, CloudClient client)
         : base(schemaObject, client)
    {
        // copy props from schemaObject
        PopulateFromSchemaObject(schemaObject, client);
    }


    // update this instance's props from an object of the associated schema data type
    internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
    {
        //invoke the base class PopulateFromSchemaObject
        base.PopulateFromSchemaObject(schemaObjectData, client);

 
            // get the underlying schema type
        QueryResultAdminCatalogRecordType schemaObject = (QueryResultAdminCatalogRecordType)schemaObjectData;
        
        
        // String fields are copied without any check, so a null in the schema object overwrites an
        // earlier value.
        _org = schemaObject.org;
        _name = schemaObject.name;

        // A nullable field is assigned only when its Specified flag is true. When the flag is
        // false the field keeps what it held before, so repopulating an existing instance does not
        // clear it. For example, if _isPublished is already true and isPublishedSpecified is
        // false, IsPublished stays true.
        if (schemaObject.isPublishedSpecified)
        {
           _isPublished = schemaObject.isPublished;
        }

        if (schemaObject.isSharedSpecified)
        {
           _isShared = schemaObject.isShared;
        }

        if (schemaObject.creationDateSpecified)
        {
           _creationDate = schemaObject.creationDate;
        }
        _orgName = schemaObject.orgName;
        _ownerName = schemaObject.ownerName;

        // An unspecified count leaves NumberOfTemplates null, not zero, on a new instance.
        if (schemaObject.numberOfTemplatesSpecified)
        {
           _numberOfTemplates = schemaObject.numberOfTemplates;
        }

        if (schemaObject.numberOfMediaSpecified)
        {
           _numberOfMedia = schemaObject.numberOfMedia;
        }
        _owner = schemaObject.owner;
        // call AfterUpdateFromServer() to perf any bookkeeping needed after update
        AfterUpdateFromServer();
    }


     /// <summary>
     /// Leaves every field here null, so GetSchemaObject on such an instance sets all five
     /// Specified flags to false.
     /// </summary>
     public QueryResultAdminCatalogRecord() : base()
    {
    }


    public string Org 
    {
       set 
       {
          _org = value;
       }

       get 
       {
          return _org;
       }
    }

    public string Name 
    {
       set 
       {
          _name = value;
       }

       get 
       {
          return _name;
       }
    }

    /// <summary>
    /// Assigning null here makes GetSchemaObject mark isPublished as unspecified.
    /// </summary>
    public  System.Nullable<bool> IsPublished 
    {
       set 
       {
          _isPublished = value;
       }

       get 
       {
          return _isPublished;
       }
    }

    public  System.Nullable<bool> IsShared 
    {
       set 
       {
          _isShared = value;
       }

       get 
       {
          return _isShared;
       }
    }

    public  System.Nullable<System.DateTime> CreationDate 
    {
       set 
       {
          _creationDate = value;
       }

       get 
       {
          return _creationDate;
       }
    }
    public string OrgName 
    {
       set 
       {
          _orgName = value;
       }

       get 
       {
          return _orgName;
       }
    }

    public string OwnerName 
    {
       set 
       {
          _ownerName = value;
       }

       get 
       {
          return _ownerName;
       }
    }

    public  System.Nullable<int> NumberOfTemplates 
    {
       set 
       {
          _numberOfTemplates = value;
       }

       get 
       {
          return _numberOfTemplates;
       }
    }

    public  System.Nullable<int> NumberOfMedia 
    {
       set 
       {
          _numberOfMedia = value;
       }

       get 
       {
          return _numberOfMedia;
       }
    }

    public string Owner 
    {
       set 
       {
          _owner = value;
       }

       get 
       {
          return _owner;
       }
    }


     // Return a new schema type object (C# object model) representing this instance 
    internal override Object GetSchemaObject()
    {

        // Create object of XML schema type
        QueryResultAdminCatalogRecordType schemaObject = new QueryResultAdminCatalogRecordType();


        // populate schema object with our instance's member data
       
            if (this.NumberOfTemplates.HasValue)
            {
                // The value and its flag are written together. The else branch only lowers the
                // flag and leaves numberOfTemplates at the schema object's default. For example,
                // NumberOfTemplates = 3 gives numberOfTemplates 3 with the flag true, while null
                // gives the flag false.
                schemaObject.numberOfTemplates = this.NumberOfTemplates.Value;
                schemaObject.numberOfTemplatesSpecified = true;
            }
            else
            {
                schemaObject.numberOfTemplatesSpecified = false;
            }
            schemaObject.ownerName = this.OwnerName;
            if (this.IsPublished.HasValue)
            {
                schemaObject.isPublished = this.IsPublished.Value;
                schemaObject.isPublishedSpecified = true;
            }
            else
            {
                schemaObject.isPublishedSpecified = false;
            }
            // Type, AnyAttr, Id, Href and Link are not declared in this class; they are copied
            // back so the schema object also carries the base members.
            schemaObject.type = this.Type;
            schemaObject.org = this.Org;
            schemaObject.orgName = this.OrgName;
            schemaObject.AnyAttr = this.AnyAttr;
            schemaObject.id = this.Id;
            if (this.CreationDate.HasValue)
            {
                schemaObject.creationDate = this.CreationDate.Value;
                schemaObject.creationDateSpecified = true;
            }
            else
            {
                schemaObject.creationDateSpecified = false;
            }
            if (this.NumberOfMedia.HasValue)
            {
                schemaObject.numberOfMedia = this.NumberOfMedia.Value;
                schemaObject.numberOfMediaSpecified = true;
            }
            else
            {
                schemaObject.numberOfMediaSpecified = false;
            }
            schemaObject.name = this.Name;
            schemaObject.owner = this.Owner;
            if (this.IsShared.HasValue)
            {
                schemaObject.isShared = this.IsShared.Value;
                schemaObject.isSharedSpecified = true;
            }
            else
            {
                schemaObject.isSharedSpecified = false;
            }
            schemaObject.href = this.Href;
            // When Link is null the schema Link is left unassigned. Otherwise each element is
            // converted by its own GetSchemaObject and cast to LinkType, so every element must be
            // non-null and must return a LinkType. An empty Link gives an empty array.
            if (this.Link != null)
            {
                schemaObject.Link = new LinkType[Link.Length];
                for (int i=0;i<Link.Length;i++)
                {
                    schemaObject.Link[i]=(LinkType)Link[i].GetSchemaObject();
                }
            }
              
        // Each call builds a new schema object. The order of the assignments above does not
        // matter, because each one writes a separate member.
        return schemaObject;

    }
}

}
