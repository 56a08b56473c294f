using System;
using System.Linq;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Views.Util;
using CmUtil = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views {
  /// <summary>
  /// Provides information for uploading a vApp template.
  /// </summary>
  public class UploadVAppTemplateParams : Params {
    #region Fields

    /// <summary>
    /// Format used for data transfer between client and server. The only supported format is 
    /// currently <i>Streamed</i>.
    /// </summary>
    private string _transferFormat;

    /// <summary>Indicates whether the manifest is required.</summary>
    private Nullable<bool> _manifestRequired;

    #endregion

    #region Constructors

    /// <summary>
    /// Internal constructor used for initialization from XML Schema type.
    /// </summary>
    internal UploadVAppTemplateParams(EvteTo.VimAutomation.Cloud.Schema.UploadVAppTemplateParamsType schemaObject, 
                                      CloudClient client) 
                  : base(schemaObject, client){
      // Fills fields from the schema object after the base constructor has run.
      PopulateFromSchemaObject(schemaObject, client);
    }

    /// <summary>
    /// Read property values from XML Schema type instance.
    /// </summary>
    internal override void PopulateFromSchemaObject(object schemaObjectData,
                                                    CloudClient client) {
      base.PopulateFromSchemaObject(schemaObjectData, client);
      EvteTo.VimAutomation.Cloud.Schema.UploadVAppTemplateParamsType schemaObject = 
        (EvteTo.VimAutomation.Cloud.Schema.UploadVAppTemplateParamsType)schemaObjectData;
        
      _transferFormat = schemaObject.transferFormat;
      // The Specified flag tells an absent attribute apart from false; when absent the nullable is
      // left as it was, not set to false.
      if (schemaObject.manifestRequiredSpecified) { 
        _manifestRequired = schemaObject.manifestRequired;
      }
      // Called once all fields are copied.
      AfterUpdateFromServer();
    }

    /// <summary>Default constructor, should be used when creating objects.</summary>
    public UploadVAppTemplateParams() {
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Format used for data transfer between client and server. The only supported format is 
    /// currently <i>Streamed</i>.
    /// </summary>
    public string TransferFormat { get { return _transferFormat; } set { _transferFormat = value; } }

    /// <summary>Indicates whether the manifest is required.</summary>
    public Nullable<bool> ManifestRequired { get { return _manifestRequired; } set { _manifestRequired = value; } }

    #endregion

    #region Public Methods
    /// <summary>
    /// Only the name attribute is set from the base; id, type and href are not part of this request
    /// type.
    /// </summary>
    internal override object GetSchemaObject() {
      EvteTo.VimAutomation.Cloud.Schema.UploadVAppTemplateParamsType schemaObject =
        new EvteTo.VimAutomation.Cloud.Schema.UploadVAppTemplateParamsType();
      schemaObject.name = Name;
      // Without the Specified flag the XML serializer drops the attribute, so HasValue decides
      // whether it is written at all.
      if (ManifestRequired.HasValue) {
        schemaObject.manifestRequired = (bool)ManifestRequired;
        schemaObject.manifestRequiredSpecified = true;
      }else{
        // Set explicitly so a default false is never sent when the caller left the value unset.
        schemaObject.manifestRequiredSpecified = false;
      }
      schemaObject.AnyAttr = AnyAttr;
      {
        schemaObject.transferFormat = TransferFormat;
      }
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
      return schemaObject;
    }

    #endregion
  }
}
