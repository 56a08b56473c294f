using System;
using System.Linq;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Views.Util;
using CmUtil = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views {
  /// <summary>
  /// Type definitions used when undeploying a vApp.
  /// </summary>
  public class UndeployVAppParams : VCloudExtensible {
    #region Fields

    /// <summary>Action to take on virtual machines on undeployment.</summary>
    private string _undeployPowerAction;

    #endregion

    #region Constructors

    /// <summary>
    /// Internal constructor used for initialization from XML Schema type.
    /// </summary>
    internal UndeployVAppParams(EvteTo.VimAutomation.Cloud.Schema.UndeployVAppParamsType schemaObject, 
                                CloudClient client) 
                  : base(schemaObject, client){
      // Fields are filled after the base constructor has run, so this class's overrides see base
      // state already set.
      PopulateFromSchemaObject(schemaObject, client);
    }

    /// <summary>
    /// Read property values from XML Schema type instance.
    /// </summary>
    internal override void PopulateFromSchemaObject(object schemaObjectData,
                                                    CloudClient client) {
      // The base class reads its own fields first; this method then casts the same object to the
      // concrete schema type.
      base.PopulateFromSchemaObject(schemaObjectData, client);
      EvteTo.VimAutomation.Cloud.Schema.UndeployVAppParamsType schemaObject = 
        (EvteTo.VimAutomation.Cloud.Schema.UndeployVAppParamsType)schemaObjectData;
        
      // The value is copied as is; null means the element was absent and is sent back as absent.
      _undeployPowerAction = schemaObject.UndeployPowerAction;
      // Runs only after every field is assigned, so any hook sees a fully populated view.
      AfterUpdateFromServer();
    }

    /// <summary>Default constructor, should be used when creating objects.</summary>
    public UndeployVAppParams() {
    }

    #endregion

    #region Public Properties

    /// <summary>Action to take on virtual machines on undeployment.</summary>
    public string UndeployPowerAction { get { return _undeployPowerAction; } set { _undeployPowerAction = value; } }

    #endregion

    #region Public Methods
    /// <summary>
    /// Builds a new schema object on every call; changes to it do not flow back into this view.
    /// </summary>
    internal override object GetSchemaObject() {
      EvteTo.VimAutomation.Cloud.Schema.UndeployVAppParamsType schemaObject =
        new EvteTo.VimAutomation.Cloud.Schema.UndeployVAppParamsType();
      schemaObject.AnyAttr = AnyAttr;
      {
        // A null extension list stays null, so no empty element is written; an empty array gives
        // an empty array.
        if (VCloudExtension != null) {
          schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[VCloudExtension.Length];
          for (int i = 0; i < VCloudExtension.Length; i++) {
            schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
          }
        }
      }
      {
        schemaObject.UndeployPowerAction = UndeployPowerAction;
      }
      return schemaObject;
    }

    #endregion
  }
}
