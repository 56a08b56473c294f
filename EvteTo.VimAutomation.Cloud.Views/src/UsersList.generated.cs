using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Views.Util;
using CmUtil = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views {
  /// <summary>
  /// Represents list of users in the system.
  /// </summary>
  public class UsersList : VCloudExtensible {
    #region Fields

    /// <summary>List of user references in the system.</summary>
    private Reference[] _userReference;

    #endregion

    #region Constructors

    /// <summary>
    /// Internal constructor used for initialization from XML Schema type.
    /// </summary>
    internal UsersList(EvteTo.VimAutomation.Cloud.Schema.UsersListType schemaObject, 
                       CloudClient client) 
                  : base(schemaObject, client){
      // Builds the list from the schema object after the base constructor has run.
      PopulateFromSchemaObject(schemaObject, client);
    }

    /// <summary>
    /// Read property values from XML Schema type instance.
    /// </summary>
    internal override void PopulateFromSchemaObject(object schemaObjectData,
                                                    CloudClient client) {
      // Base extension data is read before the user references.
      base.PopulateFromSchemaObject(schemaObjectData, client);
      EvteTo.VimAutomation.Cloud.Schema.UsersListType schemaObject = 
        (EvteTo.VimAutomation.Cloud.Schema.UsersListType)schemaObjectData;
        
      // A missing UserReference element sets the field to null rather than an empty array.
      _userReference = null;
      if (schemaObject.UserReference != null) {
        _userReference = new Reference[schemaObject.UserReference.Length];
        for (int i = 0; i < schemaObject.UserReference.Length; i++) {
          // References are converted in order; only links to users are held here, not full User
          // objects.
          _userReference[i] = 
                    SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.UserReference[i],
                                                                         client);
        }
      }
      // Called after the list is complete.
      AfterUpdateFromServer();
    }

    /// <summary>Default constructor, should be used when creating objects.</summary>
    public UsersList() {
    }

    #endregion

    #region Public Properties

    /// <summary>List of user references in the system.</summary>
    public Reference[] UserReference { get { return _userReference; } set { _userReference = value; } }

    #endregion

    #region Public Methods
    /// <summary>
    /// Builds a fresh schema object for serialization each time it is called.
    /// </summary>
    internal override object GetSchemaObject() {
      EvteTo.VimAutomation.Cloud.Schema.UsersListType schemaObject =
        new EvteTo.VimAutomation.Cloud.Schema.UsersListType();
      schemaObject.AnyAttr = AnyAttr;
      {
        if (VCloudExtension != null) {
          schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[VCloudExtension.Length];
          for (int i = 0; i < VCloudExtension.Length; i++) {
            schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
          }
        }
      }
      {
        // A null list is omitted, while an empty array is written as an empty list.
        if (UserReference != null) {
          schemaObject.UserReference = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[UserReference.Length];
          for (int i = 0; i < UserReference.Length; i++) {
            schemaObject.UserReference[i] = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)UserReference[i].GetSchemaObject();
          }
        }
      }
      return schemaObject;
    }

    #endregion
  }
}
