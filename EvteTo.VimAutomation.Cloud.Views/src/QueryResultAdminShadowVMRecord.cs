/*
 * Represents one admin shadow VM query result row and converts it to and from
 * QueryResultAdminShadowVMRecordType. The row holds names and references for the shadow vApp and
 * its primary VM, template, owner and catalog, plus datastore and vc names, a status string and
 * three flags. The internal constructor runs the base constructor and then
 * PopulateFromSchemaObject. That method fills the base members, copies strings directly, copies
 * the three booleans only under their Specified flags, and calls AfterUpdateFromServer last.
 * GetSchemaObject rebuilds a new schema object from the properties, including the inherited Id,
 * Href, Type, AnyAttr and Link.
 */
using System;
using System.Xml.Serialization;
using Spring.Rest.Client;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.ViCore.Types.V1;


namespace EvteTo.VimAutomation.Cloud.Views
{
public class QueryResultAdminShadowVMRecord : QueryResultRecord
{

      /// <summary>
      /// Null means no isPublished value was received or set; _isDeleted and _isBusy follow the
      /// same rule.
      /// </summary>
      private System.Nullable<bool> _isPublished;
      private string _name;
      private string _primaryVmName;
      private string _shadowVApp;
      private string _primaryVAppTemplate;
      private string _primaryVAppName;
      private string _datastoreName;
      private string _vcName;
      private System.Nullable<bool> _isDeleted;
      private string _status;
      private System.Nullable<bool> _isBusy;
      private string _primaryVMOwner;
      private string _primaryVM;
      private string _primaryVMCatalog;
      private string _org;

     /// <summary>
     /// The argument must be a QueryResultAdminShadowVMRecordType, or the cast in
     /// PopulateFromSchemaObject throws.
     /// </summary>
     internal  QueryResultAdminShadowVMRecord(QueryResultAdminShadowVMRecordType schemaObject, CloudClient client)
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
        QueryResultAdminShadowVMRecordType schemaObject = (QueryResultAdminShadowVMRecordType)schemaObjectData;
        

        // When the flag is false, _isPublished is left as it was, which is null on a new instance
        // and possibly true or false on a repopulated one.
        if (schemaObject.isPublishedSpecified)
        {
           _isPublished = schemaObject.isPublished;
        }
        // Every string field is copied without a check, so a null from the schema object
        // overwrites an earlier value.
        _name = schemaObject.name;
        _primaryVmName = schemaObject.primaryVmName;
        _shadowVApp = schemaObject.shadowVApp;
        _primaryVAppTemplate = schemaObject.primaryVAppTemplate;
        _primaryVAppName = schemaObject.primaryVAppName;
        _datastoreName = schemaObject.datastoreName;
        _vcName = schemaObject.vcName;

        // An unspecified isDeleted leaves IsDeleted unchanged rather than reading the schema
        // object's default.
        if (schemaObject.isDeletedSpecified)
        {
           _isDeleted = schemaObject.isDeleted;
        }
        _status = schemaObject.status;

        // Same flag rule for isBusy.
        if (schemaObject.isBusySpecified)
        {
           _isBusy = schemaObject.isBusy;
        }
        _primaryVMOwner = schemaObject.primaryVMOwner;
        _primaryVM = schemaObject.primaryVM;
        _primaryVMCatalog = schemaObject.primaryVMCatalog;
        _org = schemaObject.org;
        // call AfterUpdateFromServer() to perf any bookkeeping needed after update
        AfterUpdateFromServer();
    }


     /// <summary>
     /// Leaves every field null, so GetSchemaObject on such an instance lowers all three Specified
     /// flags.
     /// </summary>
     public QueryResultAdminShadowVMRecord() : base()
    {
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

    public string PrimaryVmName 
    {
       set 
       {
          _primaryVmName = value;
       }

       get 
       {
          return _primaryVmName;
       }
    }

    public string ShadowVApp 
    {
       set 
       {
          _shadowVApp = value;
       }

       get 
       {
          return _shadowVApp;
       }
    }

    public string PrimaryVAppTemplate 
    {
       set 
       {
          _primaryVAppTemplate = value;
       }

       get 
       {
          return _primaryVAppTemplate;
       }
    }

    public string PrimaryVAppName 
    {
       set 
       {
          _primaryVAppName = value;
       }

       get 
       {
          return _primaryVAppName;
       }
    }

    public string DatastoreName 
    {
       set 
       {
          _datastoreName = value;
       }

       get 
       {
          return _datastoreName;
       }
    }

    public string VcName 
    {
       set 
       {
          _vcName = value;
       }

       get 
       {
          return _vcName;
       }
    }

    /// <summary>
    /// Assigning null here makes GetSchemaObject report isDeleted as unspecified.
    /// </summary>
    public  System.Nullable<bool> IsDeleted 
    {
       set 
       {
          _isDeleted = value;
       }

       get 
       {
          return _isDeleted;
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

    public string PrimaryVMOwner 
    {
       set 
       {
          _primaryVMOwner = value;
       }

       get 
       {
          return _primaryVMOwner;
       }
    }

    public string PrimaryVM 
    {
       set 
       {
          _primaryVM = value;
       }

       get 
       {
          return _primaryVM;
       }
    }

    public string PrimaryVMCatalog 
    {
       set 
       {
          _primaryVMCatalog = value;
       }

       get 
       {
          return _primaryVMCatalog;
       }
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


     // Return a new schema type object (C# object model) representing this instance 
    internal override Object GetSchemaObject()
    {

        // Create object of XML schema type
        QueryResultAdminShadowVMRecordType schemaObject = new QueryResultAdminShadowVMRecordType();


        // populate schema object with our instance's member data
       
            schemaObject.vcName = this.VcName;
            // String properties are copied back as they are, null included.
            schemaObject.primaryVAppName = this.PrimaryVAppName;
            schemaObject.status = this.Status;
            // With HasValue, the value and the flag are both written. Otherwise only the flag is
            // set to false, and the value member keeps the schema object's default.
            if (this.IsPublished.HasValue)
            {
                schemaObject.isPublished = this.IsPublished.Value;
                schemaObject.isPublishedSpecified = true;
            }
            else
            {
                schemaObject.isPublishedSpecified = false;
            }
            if (this.IsBusy.HasValue)
            {
                schemaObject.isBusy = this.IsBusy.Value;
                schemaObject.isBusySpecified = true;
            }
            else
            {
                schemaObject.isBusySpecified = false;
            }
            schemaObject.shadowVApp = this.ShadowVApp;
            schemaObject.org = this.Org;
            schemaObject.type = this.Type;
            // For example, IsDeleted false gives isDeleted false with isDeletedSpecified true,
            // while null gives isDeletedSpecified false.
            if (this.IsDeleted.HasValue)
            {
                schemaObject.isDeleted = this.IsDeleted.Value;
                schemaObject.isDeletedSpecified = true;
            }
            else
            {
                schemaObject.isDeletedSpecified = false;
            }
            schemaObject.primaryVMOwner = this.PrimaryVMOwner;
            // AnyAttr, Id, Type and Href are not declared in this class; they are copied so the
            // schema object carries the base members too.
            schemaObject.AnyAttr = this.AnyAttr;
            schemaObject.id = this.Id;
            schemaObject.datastoreName = this.DatastoreName;
            schemaObject.primaryVM = this.PrimaryVM;
            schemaObject.primaryVMCatalog = this.PrimaryVMCatalog;
            schemaObject.name = this.Name;
            schemaObject.primaryVAppTemplate = this.PrimaryVAppTemplate;
            schemaObject.primaryVmName = this.PrimaryVmName;
            schemaObject.href = this.Href;
            // A null Link leaves the schema Link unassigned. Otherwise each element's
            // GetSchemaObject result is cast to LinkType, so each element must be non-null, and an
            // empty Link gives an empty array.
            if (this.Link != null)
            {
                schemaObject.Link = new LinkType[Link.Length];
                for (int i=0;i<Link.Length;i++)
                {
                    schemaObject.Link[i]=(LinkType)Link[i].GetSchemaObject();
                }
            }
              
        // A new schema object is returned on each call, and the order of the assignments above has
        // no effect.
        return schemaObject;

    }
}

}
