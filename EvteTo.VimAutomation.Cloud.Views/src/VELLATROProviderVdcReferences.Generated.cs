/*
 * Wraps a server response listing provider datacenter references as a Resource view and converts
 * it in both directions. Data comes in either through the internal constructor with an already
 * fetched schema object or through UpdateViewData, which fetches the resource's href. Both paths
 * end in PopulateFromSchemaObject, which lets the base class fill its shared fields, rebuilds the
 * reference array and then calls AfterUpdateFromServer. GetSchemaObject runs the opposite way,
 * turning the view's current fields into a new schema object. The href-only and parameterless
 * constructors leave the array null until an update or the setter fills it.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
	using EvteTo.VimAutomation.Cloud.Views.Util;
	using System;
    using EvteTo.VimAutomation.Cloud.Views;
    using EvteTo.VimAutomation.Cloud.Schema;

	/// <summary>
	/// List of provider datacenter references, as returned by the management service.
	/// </summary>
	public class VELLATROProviderVdcReferences: Resource 
	{
		/// <summary>
		/// Converted references in server order. Null means the response carried no list, which
		/// differs from an empty array, and GetSchemaObject keeps that difference by leaving the
		/// schema list unset.
		/// </summary>
		private Reference[] _providerVdcReference;
        
        #region Constructors
		
		/// <summary>
		/// Builds the view from a fetched schema object. The base fields are set before the
		/// reference list.
		/// </summary>
		internal VELLATROProviderVdcReferences( EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcReferencesType schemaObject, CloudClient client)
			: base(schemaObject, client)
		{
			// Runs in the constructor body, after the base constructor has returned, so the
			// reference array is filled and AfterUpdateFromServer has run before the new view is
			// handed back.
			this.PopulateFromSchemaObject(schemaObject, client);
		}
		#endregion
		
		#region Update Methods
		
		/// <summary>
		/// Copies the reference list. A non-matching type becomes null through the "as" cast and
		/// fails on the first access.
		/// </summary>
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			var schemaObject = schemaObjectData as EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcReferencesType;
			
			base.PopulateFromSchemaObject(schemaObjectData, client);

			// A null list clears the array. An empty list gives an empty array.
			this._providerVdcReference = null;
			if (schemaObject.ProviderVdcReference != null)
			{
				this._providerVdcReference = new Reference[schemaObject.ProviderVdcReference.Length];
				for(int i = 0; i < schemaObject.ProviderVdcReference.Length; i++)
				{
					// Each element is converted separately with the same client, and positions are
					// kept: a list of three schema references becomes a three-element array in
					// which element i is built from schema element i.
					this._providerVdcReference[i] = SchemaConvertable.ConvertFromSchemaObject<Reference >(schemaObject.ProviderVdcReference[i], client);
				}
			}
			
			// Called only once the reference array is rebuilt.
			AfterUpdateFromServer();
		}

		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Creates an unloaded view. Call UpdateViewData to fill ProviderVdcReference.
		/// </summary>
		public VELLATROProviderVdcReferences(string href, CloudClient client)
			: base(href, client)
		{
		}
		
		/// <summary>
		/// Passes nothing to the base, so the reference array stays null until the setter or a
		/// populate call fills it.
		/// </summary>
		public VELLATROProviderVdcReferences()
			:
			base()
		{
		}
		#endregion
		
		#region Public Properties
		
		/// <summary>
		/// The getter hands out the stored array itself and the setter keeps the caller's array, so
		/// changing its elements later changes this view and what GetSchemaObject writes.
		/// </summary>
		public Reference[] ProviderVdcReference 
		{
			get
			{
				return this._providerVdcReference;
			}

			set
			{
				this._providerVdcReference = value;
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Writes only type, href, attributes, extensions, links and references. Id and name are
		/// not part of this schema object.
		/// </summary>
		internal override object GetSchemaObject()
		{	
				var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcReferencesType();
                                                                                                                // type, href and AnyAttr are assigned as they stand,
                                                                                                                // while each extension is converted through its own
                                                                                                                // GetSchemaObject and cast to the schema type; a
                                                                                                                // null extension list leaves the schema's list
                                                                                                                // unset.
                                                                                                                schemaObject.type = this.Type;                                                      schemaObject.href = this.Href;                                                      schemaObject.AnyAttr = this.AnyAttr;                                                if (this.VCloudExtension != null)
                {                                                                                           schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                                                                                                            for (int i = 0; i < this.VCloudExtension.Length; i++)
                                                                                                            {                                                                               schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();}}
                                                                                                            if (this.Link != null)
                {                                                                                           schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                                                                                                            for (int i = 0; i < this.Link.Length; i++)
                                                                                                            {                                                                               schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();}}
                                                                                                            // References follow the same pattern: a null array
                                                                                                            // is skipped, an empty one gives an empty schema
                                                                                                            // array, and a null element throws when its
                                                                                                            // GetSchemaObject is called.
                                                                                                            if (this.ProviderVdcReference != null)
                {                                                                                           schemaObject.ProviderVdcReference = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[this.ProviderVdcReference.Length];
                                                                                                            for (int i = 0; i < this.ProviderVdcReference.Length; i++)
                                                                                                            {                                                                               schemaObject.ProviderVdcReference[i] = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.ProviderVdcReference[i].GetSchemaObject();}}
                                                                                                                // Returned as object, so callers cast it to the
                                                                                                                // schema type before using it.
                                                                                                                return schemaObject;
		}
		
        /// <summary>
        /// Replaces the contents with a fresh GET. Errors are converted with ExceptionUtil and
        /// leave the current data unchanged.
        /// </summary>
        public override void UpdateViewData()
        {                                                                                                           EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcReferencesType schemaObject = null;

                                                                                                                    // The address comes from GetHref, and the typed GET
                                                                                                                    // deserializes straight into the schema type; any
                                                                                                                    // exception from it is rethrown after ExceptionUtil
                                                                                                                    // conversion.
                                                                                                                    try                                                                 {                                                                                                           schemaObject = this.Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcReferencesType>(this.GetHref());                    }
                                                                                                                    catch(Exception e)
                                                                                                                    {                                                                                   throw ExceptionUtil.ConvertException(e, Client);                            }

                                                                                                                    // Sits outside the try, so this runs only after a
                                                                                                                    // successful GET, and exceptions raised while
                                                                                                                    // populating reach the caller without ExceptionUtil
                                                                                                                    // conversion.
                                                                                                                    this.PopulateFromSchemaObject(schemaObject, Client);
        }
		#endregion
	}
}
