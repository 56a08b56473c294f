/*
 * Maps SupportedHardwareVersionsType to a VCloudExtensible view that holds a list of hardware
 * version strings, with the extension data handled as in the other views.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views {
	public class SupportedHardwareVersions : VCloudExtensible {
		private string[] _supportedHardwareVersion;
		
		internal SupportedHardwareVersions(SupportedHardwareVersionsType schemaObject, CloudClient client) : base(schemaObject, client) {
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			SupportedHardwareVersionsType schemaObject = (SupportedHardwareVersionsType)schemaObjectData;

			// The array reference is shared, not copied, so later changes to its elements show in
			// both the view and the schema object.
			_supportedHardwareVersion = schemaObject.SupportedHardwareVersion;
			AfterUpdateFromServer();
		}

		public SupportedHardwareVersions() {}

		public string[] SupportedHardwareVersion {
			get	{ return _supportedHardwareVersion; }
			set { _supportedHardwareVersion = value; }
		}

		internal override object GetSchemaObject() {
			SupportedHardwareVersionsType schemaObject = new SupportedHardwareVersionsType();

			((VCloudExtensibleType)schemaObject).AnyAttr = (XmlAttribute[]) AnyAttr;
			if (VCloudExtension != null) {
				((VCloudExtensibleType)schemaObject).VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
				for (var index = 0; index < VCloudExtension.Length; index++) {
					((VCloudExtensibleType)schemaObject).VCloudExtension[index] = (VCloudExtensionType)VCloudExtension[index].GetSchemaObject();
				}
			}
			// The same array instance is handed over again, so the schema object and this view
			// share it; a null list stays null.
			schemaObject.SupportedHardwareVersion = SupportedHardwareVersion;
			return schemaObject;
		}
	}
}
