/*
 * Wraps a single datastore Reference used as relocation parameters, mapping it between a
 * RelocateParamsType and this view.
 */
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views
{
	public class RelocateParams : SchemaConvertable
	{
		
		private Reference _datastore;
		
		internal RelocateParams(RelocateParamsType schemaObject, CloudClient client)
		: base(schemaObject, client)
		{
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			base.PopulateFromSchemaObject(schemaObjectData, client);
			RelocateParamsType schemaObject1 = (RelocateParamsType) schemaObjectData;
			// Datastore is replaced on every populate by the converted schema value, even when the
			// schema has no datastore.
			_datastore = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject1.Datastore, client);
			AfterUpdateFromServer();
		}
		
		public RelocateParams()
		{
		}
		
		public Reference Datastore
		{
			get
			{
				return (Reference) _datastore;
			}
			set
			{
				_datastore = value;
			}
		}
		
		/// <summary>
		/// When Datastore is null the result's Datastore stays unset; otherwise it is converted
		/// through the Reference view's GetSchemaObject.
		/// </summary>
		internal override object GetSchemaObject()
		{
			RelocateParamsType result = new RelocateParamsType();
			if (Datastore != null)
			{
				result.Datastore = (ReferenceType) Datastore.GetSchemaObject();
			}
			return result;
		}
	}
}
