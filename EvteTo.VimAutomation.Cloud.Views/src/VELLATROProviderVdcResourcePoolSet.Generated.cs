/*
 * Holds the resource pools returned for a provider datacenter's /resourcePools address, and
 * converts between that view and its schema type. PopulateFromSchemaObject turns each schema pool
 * into a VELLATROProviderVdcResourcePool view, and GetSchemaObject rebuilds the schema array
 * element by element. UpdateViewData re-reads the set with a GET and runs it back through
 * PopulateFromSchemaObject. REST failures are rethrown through ExceptionUtil.ConvertException.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
	using EvteTo.VimAutomation.Cloud.Views.Util;
	using System;
    using EvteTo.VimAutomation.Cloud.Views;
    using EvteTo.VimAutomation.Cloud.Schema;

	/// <summary>
	/// Collection of resource pools attached to a provider datacenter. It is returned by
	/// VELLATROProviderVdc.GetResourcePools.
	/// </summary>
	public class VELLATROProviderVdcResourcePoolSet: Resource 
	{
		/// <summary>
		/// One view per schema pool element, in server order. It is null until a response
		/// containing pools is populated.
		/// </summary>
		private VELLATROProviderVdcResourcePool[] _vellaTroProviderVdcResourcePool;
        
        #region Constructors
		
		/// <summary>
		/// Used when a deserialized VELLATROProviderVdcResourcePoolSetType is already at hand. It
		/// fills the base fields and then the pool array.
		/// </summary>
		internal VELLATROProviderVdcResourcePoolSet( EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcResourcePoolSetType schemaObject, CloudClient client)
			: base(schemaObject, client)
		{
			this.PopulateFromSchemaObject(schemaObject, client);
		}
		#endregion
		
		#region Update Methods
		
		/// <summary>
		/// Precondition: schemaObjectData must be a VELLATROProviderVdcResourcePoolSetType. The
		/// `as` cast gives null for other types, and the pool access below then throws.
		/// </summary>
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			var schemaObject = schemaObjectData as EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcResourcePoolSetType;
			
			base.PopulateFromSchemaObject(schemaObjectData, client);

			// Without a pool array in the response, the field is left as it was, which is null on
			// a new object.
			if (schemaObject.VELLATROProviderVdcResourcePool != null)
			{
				this._vellaTroProviderVdcResourcePool = new VELLATROProviderVdcResourcePool[schemaObject.VELLATROProviderVdcResourcePool.Length];
				for(int i = 0; i < schemaObject.VELLATROProviderVdcResourcePool.Length; i++)
				{
					this._vellaTroProviderVdcResourcePool[i] = SchemaConvertable.ConvertFromSchemaObject<VELLATROProviderVdcResourcePool >(schemaObject.VELLATROProviderVdcResourcePool[i], client);
				}
			}
			
			// Called after the base fields and the pool array are in place, so the hook sees the
			// whole refreshed set.
			AfterUpdateFromServer();
		}

		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Stores only the address and client. The pool array stays null until UpdateViewData fills
		/// it.
		/// </summary>
		public VELLATROProviderVdcResourcePoolSet(string href, CloudClient client)
			: base(href, client)
		{
		}
		
		public VELLATROProviderVdcResourcePoolSet()
			:
			base()
		{
		}
		#endregion
		
		#region Public Properties
		
		public VELLATROProviderVdcResourcePool[] VELLATROProviderVdcResourcePool 
		{
			get
			{
				return this._vellaTroProviderVdcResourcePool;
			}

			set
			{
				this._vellaTroProviderVdcResourcePool = value;
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Writes type, href, AnyAttr, extensions, links and pools into a new schema object. Each
		/// array is rebuilt at the same length through the elements' own GetSchemaObject, and a
		/// null array leaves the schema field unset.
		/// </summary>
		internal override object GetSchemaObject()
		{	
				var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcResourcePoolSetType();
                                                                                                                schemaObject.type = this.Type;                                                      schemaObject.href = this.Href;                                                      schemaObject.AnyAttr = this.AnyAttr;                                                if (this.VCloudExtension != null)
                {                                                                                           schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                                                                                                            for (int i = 0; i < this.VCloudExtension.Length; i++)
                                                                                                            {                                                                               schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();}}
                                                                                                            if (this.Link != null)
                {                                                                                           schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                                                                                                            for (int i = 0; i < this.Link.Length; i++)
                                                                                                            {                                                                               schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();}}
                                                                                                            // Example: a set holding three pools produces a
                                                                                                            // three-element VELLATROProviderVdcResourcePoolType
                                                                                                            // array, converted in index order.
                                                                                                            if (this.VELLATROProviderVdcResourcePool != null)
                {                                                                                           schemaObject.VELLATROProviderVdcResourcePool = new EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcResourcePoolType[this.VELLATROProviderVdcResourcePool.Length];
                                                                                                            for (int i = 0; i < this.VELLATROProviderVdcResourcePool.Length; i++)
                                                                                                            {                                                                               schemaObject.VELLATROProviderVdcResourcePool[i] = (EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcResourcePoolType)this.VELLATROProviderVdcResourcePool[i].GetSchemaObject();}}
                                                                                                                return schemaObject;
		}
		
        /// <summary>
        /// GETs GetHref() and repopulates from the response. A failed request throws the converted
        /// exception before any field changes.
        /// </summary>
        public override void UpdateViewData()
        {                                                                                                           EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcResourcePoolSetType schemaObject = null;

                                                                                                                    try                                                                 {                                                                                                           schemaObject = this.Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcResourcePoolSetType>(this.GetHref());                    }
                                                                                                                    catch(Exception e)
                                                                                                                    {                                                                                   throw ExceptionUtil.ConvertException(e, Client);                            }

                                                                                                                    this.PopulateFromSchemaObject(schemaObject, Client);
        }
		#endregion
	}
}
