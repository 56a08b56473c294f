using System.Linq;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Views.Util;
using CmUtil = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views {
  /// <summary>
  /// Represents child vApp instances or virtual machines that are contained in a vApp or vAppTemplate. 
  /// If vApp1 contains vApp2, and vApp2 contains Virtual Machine1, all three objects will have a Children 
  /// element that references the child. vApp1 will contain just vApp2, vApp2 will contain Virtual Machine1, and 
  /// Virtual Machine1 will have no Children element at all.
  /// </summary>
  public class VAppChildren : VCloudExtensible {
    #region Fields

    /// <summary>vApp</summary>
    private VApp[] _vApp;

    /// <summary>Virtual machine</summary>
    private Vm[] _vm;

    #endregion

    #region Constructors

    /// <summary>
    /// Internal constructor used for initialization from XML Schema type.
    /// </summary>
    internal VAppChildren(EvteTo.VimAutomation.Cloud.Schema.VAppChildrenType schemaObject, 
                          CloudClient client) 
                  : base(schemaObject, client){
      // Populates nested vApps and VMs from the schema object after the base constructor has run.
      PopulateFromSchemaObject(schemaObject, client);
    }

    /// <summary>
    /// Read property values from XML Schema type instance.
    /// </summary>
    internal override void PopulateFromSchemaObject(object schemaObjectData,
                                                    CloudClient client) {
      // Base extension data is read before the child lists.
      base.PopulateFromSchemaObject(schemaObjectData, client);
      EvteTo.VimAutomation.Cloud.Schema.VAppChildrenType schemaObject = 
        (EvteTo.VimAutomation.Cloud.Schema.VAppChildrenType)schemaObjectData;
        
      // Child vApps are converted into full VApp views, each with its own nested Children, so deep
      // trees are converted recursively.
      if (schemaObject.VApp != null) {
        _vApp = new VApp[schemaObject.VApp.Length];
        for (int i = 0; i < schemaObject.VApp.Length; i++) {
          _vApp[i] = SchemaConvertable.ConvertFromSchemaObject<VApp>(schemaObject.VApp[i], client);
        }
      }
      // A missing Vm element leaves the field unchanged; a VM leaf has no Children of its own.
      if (schemaObject.Vm != null) {
        _vm = new Vm[schemaObject.Vm.Length];
        for (int i = 0; i < schemaObject.Vm.Length; i++) {
          _vm[i] = SchemaConvertable.ConvertFromSchemaObject<Vm>(schemaObject.Vm[i], client);
        }
      }
      // Runs only after both child lists are built.
      AfterUpdateFromServer();
    }

    /// <summary>Default constructor, should be used when creating objects.</summary>
    public VAppChildren() {
    }

    #endregion

    #region Public Properties

    /// <summary>vApp</summary>
    public VApp[] VApp { get { return _vApp; } set { _vApp = value; } }

    /// <summary>Virtual machine</summary>
    public Vm[] Vm { get { return _vm; } set { _vm = value; } }

    #endregion

    #region Public Methods
    /// <summary>
    /// Serializes the children recursively through each child's own GetSchemaObject.
    /// </summary>
    internal override object GetSchemaObject() {
      EvteTo.VimAutomation.Cloud.Schema.VAppChildrenType schemaObject =
        new EvteTo.VimAutomation.Cloud.Schema.VAppChildrenType();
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
        // A null entry inside VApp or Vm throws a NullReferenceException during this conversion.
        if (VApp != null) {
          schemaObject.VApp = new EvteTo.VimAutomation.Cloud.Schema.VAppType[VApp.Length];
          for (int i = 0; i < VApp.Length; i++) {
            schemaObject.VApp[i] = (EvteTo.VimAutomation.Cloud.Schema.VAppType)VApp[i].GetSchemaObject();
          }
        }
      }
      {
        if (Vm != null) {
          schemaObject.Vm = new EvteTo.VimAutomation.Cloud.Schema.VmType[Vm.Length];
          for (int i = 0; i < Vm.Length; i++) {
            schemaObject.Vm[i] = (EvteTo.VimAutomation.Cloud.Schema.VmType)Vm[i].GetSchemaObject();
          }
        }
      }
      return schemaObject;
    }

    #endregion
  }
}
