/*
 * Carries one admin group query result row (name, org, role name and a read-only flag) and
 * converts it to and from QueryResultAdminGroupRecordType. The internal constructor hands the
 * schema object to the base constructor and then to PopulateFromSchemaObject. That method fills
 * the base members, copies the four fields here and ends with AfterUpdateFromServer.
 * GetSchemaObject rebuilds a new schema object from these properties and the inherited ones.
 */
using System;
using System.Xml.Serialization;
using Spring.Rest.Client;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.ViCore.Types.V1;


namespace EvteTo.VimAutomation.Cloud.Views
{
public class QueryResultAdminGroupRecord : QueryResultRecord
{

      private string _name;
      private string _org;
      private string _roleName;
      /// <summary>
      /// Null when no isReadOnly value has been received or set.
      /// </summary>
      private System.Nullable<bool> _isReadOnly;

     internal  QueryResultAdminGroupRecord(QueryResultAdminGroupRecordType schemaObject, CloudClient client)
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
        QueryResultAdminGroupRecordType schemaObject = (QueryResultAdminGroupRecordType)schemaObjectData;
        
        
        // The cast above throws InvalidCastException for any other schema type. Strings are copied
        // as they come, null included.
        _name = schemaObject.name;
        _org = schemaObject.org;
        _roleName = schemaObject.roleName;

        // If the flag is false, _isReadOnly keeps its previous value, which is null on a new
        // instance.
        if (schemaObject.isReadOnlySpecified)
        {
           _isReadOnly = schemaObject.isReadOnly;
        }
        // call AfterUpdateFromServer() to perf any bookkeeping needed after update
        AfterUpdateFromServer();
    }


     public QueryResultAdminGroupRecord() : base()
    {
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

    public string RoleName 
    {
       set 
       {
          _roleName = value;
       }

       get 
       {
          return _roleName;
       }
    }

    public  System.Nullable<bool> IsReadOnly 
    {
       set 
       {
          _isReadOnly = value;
       }

       get 
       {
          return _isReadOnly;
       }
    }


     // Return a new schema type object (C# object model) representing this instance 
    internal override Object GetSchemaObject()
    {

        // Create object of XML schema type
        QueryResultAdminGroupRecordType schemaObject = new QueryResultAdminGroupRecordType();


        // populate schema object with our instance's member data
       
            schemaObject.id = this.Id;
            schemaObject.name = this.Name;
            // A null IsReadOnly clears isReadOnlySpecified. Populating from that object again
            // therefore leaves IsReadOnly unchanged rather than setting it to false.
            if (this.IsReadOnly.HasValue)
            {
                schemaObject.isReadOnly = this.IsReadOnly.Value;
                schemaObject.isReadOnlySpecified = true;
            }
            else
            {
                schemaObject.isReadOnlySpecified = false;
            }
            schemaObject.roleName = this.RoleName;
            schemaObject.org = this.Org;
            // Type, Href, AnyAttr and Id come from the base record and are written back alongside
            // the fields of this class.
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = this.AnyAttr;
            // A null Link leaves the schema Link unassigned. Otherwise each element is converted
            // through its own GetSchemaObject and cast to LinkType, so elements must be non-null.
            if (this.Link != null)
            {
                schemaObject.Link = new LinkType[Link.Length];
                for (int i=0;i<Link.Length;i++)
                {
                    schemaObject.Link[i]=(LinkType)Link[i].GetSchemaObject();
                }
            }
              
        return schemaObject;

    }
}

}
