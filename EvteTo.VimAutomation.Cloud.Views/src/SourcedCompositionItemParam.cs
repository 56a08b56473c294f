/*
 * Converts SourcedCompositionItemParamType to and from a VCloudExtensible view. The view holds a
 * source reference, a vApp-scoped local id, instantiation parameters, network assignments and an
 * optional source-delete flag. PopulateFromSchemaObject turns each nested schema object into its
 * view type through ConvertFromSchemaObject, and GetSchemaObject reverses this by calling
 * GetSchemaObject on each nested view. The optional flag is a nullable bool paired with the
 * schema's sourceDeleteSpecified.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views {
	public class SourcedCompositionItemParam : VCloudExtensible {
		/// <summary>
		/// Null when the schema left sourceDelete unspecified.
		/// </summary>
		private bool? _sourceDelete;
		private Reference _source;
		private string _vAppScopedLocalId;
		private InstantiationParams _instantiationParams;
		private NetworkAssignment[] _networkAssignment;
		
		internal SourcedCompositionItemParam(SourcedCompositionItemParamType schemaObject, CloudClient client) : base(schemaObject, client) {
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			SourcedCompositionItemParamType schemaObject = (SourcedCompositionItemParamType)schemaObjectData;

			// Read only when the schema marks it as specified; otherwise the field keeps its
			// current value.
			if (schemaObject.sourceDeleteSpecified) {
				_sourceDelete = schemaObject.sourceDelete;
			}
			_source = ConvertFromSchemaObject<Reference>(schemaObject.Source, client);
			_vAppScopedLocalId = schemaObject.VAppScopedLocalId;
			_instantiationParams = ConvertFromSchemaObject<InstantiationParams>(schemaObject.InstantiationParams, client);
			// A null schema array leaves the field untouched. Otherwise a new view array of the
			// same length is built, with element i converted from schema element i, so order is
			// kept.
			if (schemaObject.NetworkAssignment != null) {
				_networkAssignment = new NetworkAssignment[schemaObject.NetworkAssignment.Length];
				for (var index = 0; index < schemaObject.NetworkAssignment.Length; index++) {
					_networkAssignment[index] = ConvertFromSchemaObject<NetworkAssignment>(schemaObject.NetworkAssignment[index], client);
				}
			}
			AfterUpdateFromServer();
		}

		public SourcedCompositionItemParam() {}

		public bool? SourceDelete {
			get	{ return _sourceDelete; }
			set { _sourceDelete = value; }
		}

		public Reference Source {
			get	{ return _source; }
			set { _source = value; }
		}

		public string VAppScopedLocalId {
			get	{ return _vAppScopedLocalId; }
			set { _vAppScopedLocalId = value; }
		}

		public InstantiationParams InstantiationParams {
			get	{ return _instantiationParams; }
			set { _instantiationParams = value; }
		}

		public NetworkAssignment[] NetworkAssignment {
			get	{ return _networkAssignment; }
			set { _networkAssignment = value; }
		}

		internal override object GetSchemaObject() {
			SourcedCompositionItemParamType schemaObject = new SourcedCompositionItemParamType();

			// Turns the nullable back into a value plus its Specified flag: true gives
			// sourceDelete = true with the flag set, and null sets only the flag to false.
			if (SourceDelete != null) {
				schemaObject.sourceDelete = SourceDelete.Value;
				schemaObject.sourceDeleteSpecified = true;
			} else {
				schemaObject.sourceDeleteSpecified = false;
			}
			((VCloudExtensibleType)schemaObject).AnyAttr = (XmlAttribute[]) AnyAttr;
			if (VCloudExtension != null) {
				((VCloudExtensibleType)schemaObject).VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
				for (var index = 0; index < VCloudExtension.Length; index++) {
					((VCloudExtensibleType)schemaObject).VCloudExtension[index] = (VCloudExtensionType)VCloudExtension[index].GetSchemaObject();
				}
			}
			// Nested references and parameters are converted only when present; a null one leaves
			// the schema property at its default.
			if (Source != null) {
				schemaObject.Source = (ReferenceType)Source.GetSchemaObject();
			}
			schemaObject.VAppScopedLocalId = VAppScopedLocalId;
			if (InstantiationParams!= null) {
				schemaObject.InstantiationParams = (InstantiationParamsType)InstantiationParams.GetSchemaObject();
			}
			// Builds a fresh schema array in the same order, so a three-item view array yields a
			// three-item schema array.
			if (NetworkAssignment != null) {
				schemaObject.NetworkAssignment = new NetworkAssignmentType[NetworkAssignment.Length];
				for (var index = 0; index < NetworkAssignment.Length; index++) {
					schemaObject.NetworkAssignment[index] = (NetworkAssignmentType)NetworkAssignment[index].GetSchemaObject();
				}
			}
			return schemaObject;
		}
	}
}
