/*
 * Holds one admin org network query result row, with names, pool and IP scope references, gateway,
 * netmask, two DNS entries and two flags. It converts this row to and from
 * QueryResultAdminOrgNetworkRecordType. The internal constructor passes the schema object to the
 * base constructor and then to PopulateFromSchemaObject. That method fills base members, copies
 * strings directly, copies the two booleans only under their Specified flags, and calls
 * AfterUpdateFromServer at the end. GetSchemaObject builds a new schema object from these
 * properties and the inherited ones.
 */
using System;
using System.Xml.Serialization;
using Spring.Rest.Client;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.ViCore.Types.V1;


namespace EvteTo.VimAutomation.Cloud.Views
{
public class QueryResultAdminOrgNetworkRecord : QueryResultRecord
{

      private string _name;
      private string _orgName;
      private string _networkPool;
      private string _networkPoolName;
      private string _org;
      private string _ipScopeId;
      /// <summary>
      /// Null means no isIpScopeInherited value has been received or set.
      /// </summary>
      private System.Nullable<bool> _isIpScopeInherited;
      private string _gateway;
      private string _netmask;
      private string _dns1;
      private string _dns2;
      /// <summary>
      /// Null means no isBusy value, as opposed to false.
      /// </summary>
      private System.Nullable<bool> _isBusy;

     /// <summary>
     /// The schema object must be a QueryResultAdminOrgNetworkRecordType; fields are copied only
     /// after the base constructor returns.
     /// </summary>
     internal  QueryResultAdminOrgNetworkRecord(QueryResultAdminOrgNetworkRecordType schemaObject, CloudClient client)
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
        QueryResultAdminOrgNetworkRecordType schemaObject = (QueryResultAdminOrgNetworkRecordType)schemaObjectData;
        
        
        // Network addresses and names are copied as strings with no parsing or validation, and
        // null overwrites an earlier value.
        _name = schemaObject.name;
        _orgName = schemaObject.orgName;
        _networkPool = schemaObject.networkPool;
        _networkPoolName = schemaObject.networkPoolName;
        _org = schemaObject.org;
        _ipScopeId = schemaObject.ipScopeId;

        // If the flag is false, _isIpScopeInherited keeps its previous value, so repopulating an
        // existing instance does not reset it to null.
        if (schemaObject.isIpScopeInheritedSpecified)
        {
           _isIpScopeInherited = schemaObject.isIpScopeInherited;
        }
        _gateway = schemaObject.gateway;
        _netmask = schemaObject.netmask;
        _dns1 = schemaObject.dns1;
        _dns2 = schemaObject.dns2;

        // Same rule for isBusy: for example, IsBusy true followed by a schema object with
        // isBusySpecified false leaves IsBusy true.
        if (schemaObject.isBusySpecified)
        {
           _isBusy = schemaObject.isBusy;
        }
        // call AfterUpdateFromServer() to perf any bookkeeping needed after update
        AfterUpdateFromServer();
    }


     /// <summary>
     /// Leaves all fields null, so GetSchemaObject on such an instance sets both Specified flags to
     /// false.
     /// </summary>
     public QueryResultAdminOrgNetworkRecord() : base()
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

    public string NetworkPool 
    {
       set 
       {
          _networkPool = value;
       }

       get 
       {
          return _networkPool;
       }
    }

    public string NetworkPoolName 
    {
       set 
       {
          _networkPoolName = value;
       }

       get 
       {
          return _networkPoolName;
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

    public string IpScopeId 
    {
       set 
       {
          _ipScopeId = value;
       }

       get 
       {
          return _ipScopeId;
       }
    }

    /// <summary>
    /// Assigning null here makes GetSchemaObject mark isIpScopeInherited as unspecified.
    /// </summary>
    public  System.Nullable<bool> IsIpScopeInherited 
    {
       set 
       {
          _isIpScopeInherited = value;
       }

       get 
       {
          return _isIpScopeInherited;
       }
    }

    public string Gateway 
    {
       set 
       {
          _gateway = value;
       }

       get 
       {
          return _gateway;
       }
    }

    public string Netmask 
    {
       set 
       {
          _netmask = value;
       }

       get 
       {
          return _netmask;
       }
    }

    public string Dns1 
    {
       set 
       {
          _dns1 = value;
       }

       get 
       {
          return _dns1;
       }
    }

    public string Dns2 
    {
       set 
       {
          _dns2 = value;
       }

       get 
       {
          return _dns2;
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


     // Return a new schema type object (C# object model) representing this instance 
    internal override Object GetSchemaObject()
    {

        // Create object of XML schema type
        QueryResultAdminOrgNetworkRecordType schemaObject = new QueryResultAdminOrgNetworkRecordType();


        // populate schema object with our instance's member data
       
            schemaObject.gateway = this.Gateway;
            // With a value, isBusy and its flag are written together. With null, only
            // isBusySpecified is set to false, and isBusy keeps the schema object's default.
            if (this.IsBusy.HasValue)
            {
                schemaObject.isBusy = this.IsBusy.Value;
                schemaObject.isBusySpecified = true;
            }
            else
            {
                schemaObject.isBusySpecified = false;
            }
            schemaObject.networkPool = this.NetworkPool;
            schemaObject.type = this.Type;
            schemaObject.orgName = this.OrgName;
            schemaObject.org = this.Org;
            // IsIpScopeInherited false is a real value and sets the flag to true; only null lowers
            // it.
            if (this.IsIpScopeInherited.HasValue)
            {
                schemaObject.isIpScopeInherited = this.IsIpScopeInherited.Value;
                schemaObject.isIpScopeInheritedSpecified = true;
            }
            else
            {
                schemaObject.isIpScopeInheritedSpecified = false;
            }
            // AnyAttr, Id, Href and Type are not declared in this class; they are copied back from
            // the base record.
            schemaObject.AnyAttr = this.AnyAttr;
            schemaObject.netmask = this.Netmask;
            schemaObject.networkPoolName = this.NetworkPoolName;
            schemaObject.dns1 = this.Dns1;
            schemaObject.id = this.Id;
            schemaObject.dns2 = this.Dns2;
            schemaObject.name = this.Name;
            schemaObject.href = this.Href;
            schemaObject.ipScopeId = this.IpScopeId;
            // A null Link leaves the schema Link unassigned. Otherwise each element is converted
            // by its own GetSchemaObject and cast to LinkType, so elements must be non-null.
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
