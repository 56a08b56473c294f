/*
 * Holds the parameters for recomposing a vApp: on top of everything inherited from
 * ComposeVAppParams, it carries a list of Vm views to create and a list of Reference views to
 * delete. Server data arrives as a RecomposeVAppParamsType, which the internal constructor hands
 * to PopulateFromSchemaObject. That method fills the base fields first, then converts each schema
 * item into its view type through SchemaConvertable.ConvertFromSchemaObject. GetSchemaObject works
 * the other way, building a fresh RecomposeVAppParamsType from the base fields and both lists, so
 * an object made with the public constructor can be filled through its properties and then
 * serialized.
 */
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views
{
	public class RecomposeVAppParams : ComposeVAppParams
	{
		
		/// <summary>
		/// Vm views to add to the vApp; stays null unless it is set or filled from schema data that
		/// carries a CreateItem array.
		/// </summary>
		private Vm[] _createItem;
		/// <summary>
		/// References to the items to remove from the vApp; when null, no DeleteItem array is
		/// written by GetSchemaObject.
		/// </summary>
		private Reference[] _deleteItem;
		
		internal RecomposeVAppParams(RecomposeVAppParamsType schemaObject, CloudClient client)
		: base(schemaObject, client)
		{
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		/// <summary>
		/// Base fields are populated before the cast and the list conversion, and
		/// AfterUpdateFromServer is called only after both lists have been rebuilt.
		/// </summary>
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			base.PopulateFromSchemaObject(schemaObjectData, client);
			RecomposeVAppParamsType schemaObject1 = (RecomposeVAppParamsType) schemaObjectData;
			// When the schema data has no CreateItem array, _createItem is not reset, so a value
			// set earlier survives a repopulate; the same holds for DeleteItem below.
			if (schemaObject1.CreateItem != null)
			{
				_createItem = new Vm[schemaObject1.CreateItem.Length];
				for (int i = 0; i < schemaObject1.CreateItem.Length; i++)
				{
					_createItem[i] = SchemaConvertable.ConvertFromSchemaObject<Vm>(schemaObject1.CreateItem[i], client);
				}
			}
			if (schemaObject1.DeleteItem != null)
			{
				_deleteItem = new Reference[schemaObject1.DeleteItem.Length];
				for (int i = 0; i < schemaObject1.DeleteItem.Length; i++)
				{
					_deleteItem[i] = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject1.DeleteItem[i], client);
				}
			}
			AfterUpdateFromServer();
		}
		
		public RecomposeVAppParams()
		{
		}
		
		public Vm[] CreateItem
		{
			get
			{
				return (Vm[]) _createItem;
			}
			set
			{
				_createItem = value;
			}
		}
		
		public Reference[] DeleteItem
		{
			get
			{
				return (Reference[]) _deleteItem;
			}
			set
			{
				_deleteItem = value;
			}
		}
		
		/// <summary>
		/// Each nullable flag is copied together with its matching Specified field; for example,
		/// PowerOn = null gives powerOnSpecified = false, so the XML serializer leaves powerOn out
		/// rather than sending false.
		/// </summary>
		internal override object GetSchemaObject()
		{
			RecomposeVAppParamsType result = new RecomposeVAppParamsType();
			int i;
			if (base.PowerOn.HasValue)
			{
				((VAppCreationParamsType)result).powerOn = base.PowerOn.Value;
				((VAppCreationParamsType)result).powerOnSpecified = true;
			}
			else
			{
				((VAppCreationParamsType)result).powerOnSpecified = false;
			}
			if (base.LinkedClone.HasValue)
			{
				((ComposeVAppParamsType)result).linkedClone = base.LinkedClone.Value;
				((ComposeVAppParamsType)result).linkedCloneSpecified = true;
			}
			else
			{
				((ComposeVAppParamsType)result).linkedCloneSpecified = false;
			}
			((ParamsType)result).name = base.Name;
			if (base.Deploy.HasValue)
			{
				((VAppCreationParamsType)result).deploy = base.Deploy.Value;
				((VAppCreationParamsType)result).deploySpecified = true;
			}
			else
			{
				((VAppCreationParamsType)result).deploySpecified = false;
			}
			((VCloudExtensibleType)result).AnyAttr = (System.Xml.XmlAttribute[]) base.AnyAttr;
			if (VCloudExtension != null)
			{
				((VCloudExtensibleType)result).VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
				for (i = 0; (i < VCloudExtension.Length); i = (i + 1))
				{
					((VCloudExtensibleType)result).VCloudExtension[i] = (VCloudExtensionType) VCloudExtension[i].GetSchemaObject();
				}
			}
			((ParamsType)result).Description = base.Description;
			if (base.VAppParent != null)
			{
				((VAppCreationParamsType)result).VAppParent = (ReferenceType) base.VAppParent.GetSchemaObject();
			}
			if (InstantiationParams != null)
			{
				((VAppCreationParamsType)result).InstantiationParams = (InstantiationParamsType) InstantiationParams.GetSchemaObject();
			}
			if (base.SourcedItem != null)
			{
				((ComposeVAppParamsType)result).SourcedItem = new SourcedCompositionItemParamType[base.SourcedItem.Length];
				for (i = 0; (i < base.SourcedItem.Length); i = (i + 1))
				{
					((ComposeVAppParamsType)result).SourcedItem[i] = (SourcedCompositionItemParamType) base.SourcedItem[i].GetSchemaObject();
				}
			}
			if (base.AllEULAsAccepted.HasValue)
			{
				((ComposeVAppParamsType)result).AllEULAsAccepted = base.AllEULAsAccepted.Value;
				((ComposeVAppParamsType)result).AllEULAsAcceptedSpecified = true;
			}
			else
			{
				((ComposeVAppParamsType)result).AllEULAsAcceptedSpecified = false;
			}
			// Each Vm is converted by its own GetSchemaObject, so every element of CreateItem must
			// be non-null; a two-element array yields a two-element VmType array in the same
			// order.
			if ((CreateItem != null))
			{
				result.CreateItem = new VmType[CreateItem.Length];
				for (i = 0; (i < CreateItem.Length); i = (i + 1))
				{
					result.CreateItem[i] = (VmType) CreateItem[i].GetSchemaObject();
				}
			}
			// DeleteItem follows the same rule: each element is converted by its own
			// GetSchemaObject, and none may be null.
			if ((DeleteItem != null))
			{
				result.DeleteItem = new ReferenceType[DeleteItem.Length];
				for (i = 0; (i < DeleteItem.Length); i = (i + 1))
				{
					result.DeleteItem[i] = (ReferenceType) DeleteItem[i].GetSchemaObject();
				}
			}
			return result;
		}
	}
}
