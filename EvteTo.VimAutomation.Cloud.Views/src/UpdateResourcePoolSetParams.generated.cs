/*
 * Maps resource pool set update parameters between this view class and its XML schema type, in
 * both directions. PopulateFromSchemaObject reads a schema instance and converts each AddItem and
 * DeleteItem entry into a view object using the given client, then calls AfterUpdateFromServer.
 * GetSchemaObject goes the other way: it builds a new schema instance and converts every nested
 * view object back through that object's own GetSchemaObject. The internal constructor runs the
 * populate step after the base constructor.
 */
using System.Linq;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Views.Util;
using CmUtil = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views {
  /// <summary>
  /// Params used when updating a resource pool set.
  /// </summary>
  public class UpdateResourcePoolSetParams : Params {
    #region Fields

    /// <summary>
    /// Reference to a EvteTo based resource pool.
    /// </summary>
    private VimObjectRef[] _addItem;

    /// <summary>
    /// Reference to a EvteTo based resource pool.
    /// </summary>
    private Reference[] _deleteItem;

    #endregion

    #region Constructors

    /// <summary>
    /// Internal constructor used for initialization from XML Schema type.
    /// </summary>
    internal UpdateResourcePoolSetParams(EvteTo.VimAutomation.Cloud.Schema.UpdateResourcePoolSetParamsType schemaObject, 
                                         CloudClient client) 
                  : base(schemaObject, client){
      PopulateFromSchemaObject(schemaObject, client);
    }

    /// <summary>
    /// Read property values from XML Schema type instance.
    /// </summary>
    internal override void PopulateFromSchemaObject(object schemaObjectData,
                                                    CloudClient client) {
      // The base fills inherited members first. The cast that follows throws InvalidCastException
      // when the argument is some other schema type.
      base.PopulateFromSchemaObject(schemaObjectData, client);
      EvteTo.VimAutomation.Cloud.Schema.UpdateResourcePoolSetParamsType schemaObject = 
        (EvteTo.VimAutomation.Cloud.Schema.UpdateResourcePoolSetParamsType)schemaObjectData;
        
      // A null AddItem array skips this block, so _addItem keeps whatever value it already held.
      if (schemaObject.AddItem != null) {
        _addItem = new VimObjectRef[schemaObject.AddItem.Length];
        for (int i = 0; i < schemaObject.AddItem.Length; i++) {
          // Each schema entry is converted at the same index, so three schema references yield a
          // three-element VimObjectRef array in the same order.
          _addItem[i] = 
                    SchemaConvertable.ConvertFromSchemaObject<VimObjectRef>(schemaObject.AddItem[i],
                                                                            client);
        }
      }
      if (schemaObject.DeleteItem != null) {
        _deleteItem = new Reference[schemaObject.DeleteItem.Length];
        for (int i = 0; i < schemaObject.DeleteItem.Length; i++) {
          _deleteItem[i] = 
                    SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.DeleteItem[i],
                                                                         client);
        }
      }
      // Runs only after both arrays are assigned, so the hook sees the finished state.
      AfterUpdateFromServer();
    }

    /// <summary>Default constructor, should be used when creating objects.</summary>
    public UpdateResourcePoolSetParams() {
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Reference to a EvteTo based resource pool.
    /// </summary>
    public VimObjectRef[] AddItem { get { return _addItem; } set { _addItem = value; } }

    /// <summary>
    /// Reference to a EvteTo based resource pool.
    /// </summary>
    public Reference[] DeleteItem { get { return _deleteItem; } set { _deleteItem = value; } }

    #endregion

    #region Public Methods
    internal override object GetSchemaObject() {
      EvteTo.VimAutomation.Cloud.Schema.UpdateResourcePoolSetParamsType schemaObject =
        new EvteTo.VimAutomation.Cloud.Schema.UpdateResourcePoolSetParamsType();
      // A new schema object is built on each call. Only Name, AnyAttr, Description and the arrays
      // are copied into it.
      schemaObject.name = Name;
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
        schemaObject.Description = Description;
      }
      {
        // A null AddItem leaves the schema's array unset, while an empty array yields a
        // zero-length schema array.
        if (AddItem != null) {
          schemaObject.AddItem = new EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType[AddItem.Length];
          for (int i = 0; i < AddItem.Length; i++) {
            // Each element produces its own schema object, which must be a VimObjectRefType or the
            // cast throws InvalidCastException.
            schemaObject.AddItem[i] = (EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType)AddItem[i].GetSchemaObject();
          }
        }
      }
      {
        if (DeleteItem != null) {
          schemaObject.DeleteItem = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[DeleteItem.Length];
          for (int i = 0; i < DeleteItem.Length; i++) {
            // Same pattern as AddItem, with ReferenceType as the required result type.
            schemaObject.DeleteItem[i] = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)DeleteItem[i].GetSchemaObject();
          }
        }
      }
      return schemaObject;
    }

    #endregion
  }
}
