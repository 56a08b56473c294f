/*
 * Represents one admin media query result row and converts it to and from
 * QueryResultAdminMediaRecordType. The internal constructor runs the base constructor and then
 * PopulateFromSchemaObject. That method fills the base members first, casts the schema object,
 * copies the string fields directly and copies the five nullable ones only when their Specified
 * flag is set, then calls AfterUpdateFromServer. GetSchemaObject builds a new schema object from
 * the properties, turning each nullable into a value plus a Specified flag, and also copies the
 * inherited Id, Href, Type, AnyAttr and Link.
 */
using System;
using System.Xml.Serialization;
using Spring.Rest.Client;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.ViCore.Types.V1;


namespace EvteTo.VimAutomation.Cloud.Views
{
public class QueryResultAdminMediaRecord : QueryResultRecord
{

      private string _org;
      private string _ownerName;
      private string _owner;
      /// <summary>
      /// Null means no isPublished value was received or set. The other nullable fields follow the
      /// same rule.
      /// </summary>
      private System.Nullable<bool> _isPublished;
      private string _name;
      /// <summary>
      /// Null means the row gave no storageB value, which is different from a storage size of zero.
      /// </summary>
      private System.Nullable<long> _storageB;
      private string _vdc;
      private string _vdcName;
      private System.Nullable<bool> _isVdcEnabled;
      private string _catalog;
      private string _catalogName;
      private string _catalogItem;
      private System.Nullable<System.DateTime> _creationDate;
      private System.Nullable<bool> _isBusy;
      private string _status;

     /// <summary>
     /// The argument must be a QueryResultAdminMediaRecordType, or the cast in
     /// PopulateFromSchemaObject throws.
     /// </summary>
     internal  QueryResultAdminMediaRecord(QueryResultAdminMediaRecordType schemaObject, CloudClient client)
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
        QueryResultAdminMediaRecordType schemaObject = (QueryResultAdminMediaRecordType)schemaObjectData;
        
        
        // String fields are overwritten without checks, so a null from the schema object replaces
        // an earlier value.
        _org = schemaObject.org;
        _ownerName = schemaObject.ownerName;
        _owner = schemaObject.owner;

        // When isPublishedSpecified is false, _isPublished keeps its previous value rather than
        // becoming null. This matters when an existing instance is repopulated.
        if (schemaObject.isPublishedSpecified)
        {
           _isPublished = schemaObject.isPublished;
        }
        _name = schemaObject.name;

        // storageB is copied only with its flag. For example, storageB 1024 with the flag true
        // gives StorageB 1024, while the flag false leaves StorageB as it was.
        if (schemaObject.storageBSpecified)
        {
           _storageB = schemaObject.storageB;
        }
        _vdc = schemaObject.vdc;
        _vdcName = schemaObject.vdcName;

        if (schemaObject.isVdcEnabledSpecified)
        {
           _isVdcEnabled = schemaObject.isVdcEnabled;
        }
        _catalog = schemaObject.catalog;
        _catalogName = schemaObject.catalogName;
        _catalogItem = schemaObject.catalogItem;

        // Same flag rule for the date: an unspecified creationDate leaves CreationDate unchanged,
        // which is null on a new instance.
        if (schemaObject.creationDateSpecified)
        {
           _creationDate = schemaObject.creationDate;
        }

        if (schemaObject.isBusySpecified)
        {
           _isBusy = schemaObject.isBusy;
        }
        // Status is a plain string and is copied whether or not it is null.
        _status = schemaObject.status;
        // call AfterUpdateFromServer() to perf any bookkeeping needed after update
        AfterUpdateFromServer();
    }


     /// <summary>
     /// Leaves every field null, so GetSchemaObject on such an instance lowers all five Specified
     /// flags.
     /// </summary>
     public QueryResultAdminMediaRecord() : base()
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
    /// Assigning null here makes GetSchemaObject report storageB as unspecified.
    /// </summary>
    public  System.Nullable<long> StorageB 
    {
       set 
       {
          _storageB = value;
       }

       get 
       {
          return _storageB;
       }
    }

    public string Vdc 
    {
       set 
       {
          _vdc = value;
       }

       get 
       {
          return _vdc;
       }
    }

    public string VdcName 
    {
       set 
       {
          _vdcName = value;
       }

       get 
       {
          return _vdcName;
       }
    }

    public  System.Nullable<bool> IsVdcEnabled 
    {
       set 
       {
          _isVdcEnabled = value;
       }

       get 
       {
          return _isVdcEnabled;
       }
    }

    public string Catalog 
    {
       set 
       {
          _catalog = value;
       }

       get 
       {
          return _catalog;
       }
    }

    public string CatalogName 
    {
       set 
       {
          _catalogName = value;
       }

       get 
       {
          return _catalogName;
       }
    }

    public string CatalogItem 
    {
       set 
       {
          _catalogItem = value;
       }

       get 
       {
          return _catalogItem;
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
    public  System.Nullable<bool> IsBusy 
    {
       set 
       {
          _isBusy = value;
       }

       get 
       {
          return _isBusy;
       }
    }

    public string Status 
    {
       set 
       {
          _status = value;
       }

       get 
       {
          return _status;
       }
    }


     // Return a new schema type object (C# object model) representing this instance 
    internal override Object GetSchemaObject()
    {

        // Create object of XML schema type
        QueryResultAdminMediaRecordType schemaObject = new QueryResultAdminMediaRecordType();


        // populate schema object with our instance's member data
       
            schemaObject.ownerName = this.OwnerName;
            // Strings are copied back as they are, null included.
            schemaObject.status = this.Status;
            schemaObject.catalog = this.Catalog;
            // Each nullable maps to a value plus a flag. With HasValue both are written; otherwise
            // only the flag is set to false, and the value member keeps the schema object's
            // default.
            if (this.IsPublished.HasValue)
            {
                schemaObject.isPublished = this.IsPublished.Value;
                schemaObject.isPublishedSpecified = true;
            }
            else
            {
                schemaObject.isPublishedSpecified = false;
            }
            schemaObject.vdcName = this.VdcName;
            if (this.IsBusy.HasValue)
            {
                schemaObject.isBusy = this.IsBusy.Value;
                schemaObject.isBusySpecified = true;
            }
            else
            {
                schemaObject.isBusySpecified = false;
            }
            // Type, AnyAttr and Id are not declared in this class; they are copied so the schema
            // object carries the base members as well.
            schemaObject.type = this.Type;
            schemaObject.org = this.Org;
            schemaObject.AnyAttr = this.AnyAttr;
            schemaObject.id = this.Id;
            if (this.IsVdcEnabled.HasValue)
            {
                schemaObject.isVdcEnabled = this.IsVdcEnabled.Value;
                schemaObject.isVdcEnabledSpecified = true;
            }
            else
            {
                schemaObject.isVdcEnabledSpecified = false;
            }
            if (this.CreationDate.HasValue)
            {
                schemaObject.creationDate = this.CreationDate.Value;
                schemaObject.creationDateSpecified = true;
            }
            else
            {
                schemaObject.creationDateSpecified = false;
            }
            schemaObject.vdc = this.Vdc;
            schemaObject.catalogName = this.CatalogName;
            // A StorageB of 0 still counts as a value: storageB becomes 0 and storageBSpecified
            // becomes true, unlike null.
            if (this.StorageB.HasValue)
            {
                schemaObject.storageB = this.StorageB.Value;
                schemaObject.storageBSpecified = true;
            }
            else
            {
                schemaObject.storageBSpecified = false;
            }
            schemaObject.catalogItem = this.CatalogItem;
            schemaObject.name = this.Name;
            schemaObject.owner = this.Owner;
            schemaObject.href = this.Href;
            // A null Link leaves the schema Link unassigned. Otherwise each element's
            // GetSchemaObject result is cast to LinkType, so every element must be non-null and
            // must return a LinkType.
            if (this.Link != null)
            {
                schemaObject.Link = new LinkType[Link.Length];
                for (int i=0;i<Link.Length;i++)
                {
                    schemaObject.Link[i]=(LinkType)Link[i].GetSchemaObject();
                }
            }
              
        // A new schema object is returned on every call. Assignment order above has no effect,
        // because each statement writes its own member.
        return schemaObject;

    }
}

}
