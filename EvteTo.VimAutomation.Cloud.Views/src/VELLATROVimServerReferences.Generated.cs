/*
 * Holds the list of server references that a management service returns for one href and maps it
 * between the schema form and this view. A fetched schema object enters through the internal
 * constructor or through the GET in UpdateViewData. Both hand it to PopulateFromSchemaObject,
 * which fills the base fields, rebuilds the reference array in order and finally calls
 * AfterUpdateFromServer. GetSchemaObject goes the other way, building a fresh schema object from
 * the view's current values. Views built from an href alone, or with no arguments, carry a null
 * array until one of those paths or the setter fills it.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
	using EvteTo.VimAutomation.Cloud.Views.Util;
	using System;
    using EvteTo.VimAutomation.Cloud.Views;
    using EvteTo.VimAutomation.Cloud.Schema;

	/// <summary>
	/// List of references to servers known to the management service.
	/// </summary>
	public class VELLATROVimServerReferences: Resource 
	{
		/// <summary>
		/// Null and empty are kept apart: null when the response had no server list, a zero-length
		/// array when the list was present but empty.
		/// </summary>
		private Reference[] _vimServerReference;
        
        #region Constructors
		
		/// <summary>
		/// Builds the view from a fetched schema object. The base fields are set first.
		/// </summary>
		internal VELLATROVimServerReferences( EvteTo.VimAutomation.Cloud.Schema.VELLATROVimServerReferencesType schemaObject, CloudClient client)
			: base(schemaObject, client)
		{
			// Populating from the constructor body means that a view made from a schema object is
			// fully filled, with AfterUpdateFromServer already run, when construction ends.
			this.PopulateFromSchemaObject(schemaObject, client);
		}
		#endregion
		
		#region Update Methods
		
		/// <summary>
		/// Copies the server references in order. A schema object of the wrong type fails through
		/// the null from the "as" cast.
		/// </summary>
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			var schemaObject = schemaObjectData as EvteTo.VimAutomation.Cloud.Schema.VELLATROVimServerReferencesType;
			
			base.PopulateFromSchemaObject(schemaObjectData, client);

			// A null list clears the array, and an empty list gives an empty array.
			this._vimServerReference = null;
			if (schemaObject.VimServerReference != null)
			{
				this._vimServerReference = new Reference[schemaObject.VimServerReference.Length];
				for(int i = 0; i < schemaObject.VimServerReference.Length; i++)
				{
					// Conversion goes index by index with the client passed on; for two schema
					// references, positions 0 and 1 of the new array hold the converted forms of
					// schema positions 0 and 1.
					this._vimServerReference[i] = SchemaConvertable.ConvertFromSchemaObject<Reference >(schemaObject.VimServerReference[i], client);
				}
			}
			
			// Called only after the reference array is rebuilt.
			AfterUpdateFromServer();
		}

		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Creates an unloaded view. UpdateViewData fills VimServerReference.
		/// </summary>
		public VELLATROVimServerReferences(string href, CloudClient client)
			: base(href, client)
		{
		}
		
		/// <summary>
		/// Nothing is populated here; VimServerReference stays null until it is assigned or filled
		/// by a populate call.
		/// </summary>
		public VELLATROVimServerReferences()
			:
			base()
		{
		}
		#endregion
		
		#region Public Properties
		
		/// <summary>
		/// There is no copying on either side: the getter returns the stored array and the setter
		/// stores the given one, so edits through either reference change what this view later
		/// serializes.
		/// </summary>
		public Reference[] VimServerReference 
		{
			get
			{
				return this._vimServerReference;
			}

			set
			{
				this._vimServerReference = value;
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Only properties that are not null are written. A null element in VimServerReference
		/// throws during conversion.
		/// </summary>
		internal override object GetSchemaObject()
		{	
				var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VELLATROVimServerReferencesType();
                                                                                                                // Scalar fields and AnyAttr are copied as they are;
                                                                                                                // extensions and links go through each element's own
                                                                                                                // GetSchemaObject with a cast, and a null list on
                                                                                                                // the view leaves the schema list unset.
                                                                                                                schemaObject.type = this.Type;                                                      schemaObject.href = this.Href;                                                      schemaObject.AnyAttr = this.AnyAttr;                                                if (this.VCloudExtension != null)
                {                                                                                           schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                                                                                                            for (int i = 0; i < this.VCloudExtension.Length; i++)
                                                                                                            {                                                                               schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();}}
                                                                                                            if (this.Link != null)
                {                                                                                           schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                                                                                                            for (int i = 0; i < this.Link.Length; i++)
                                                                                                            {                                                                               schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();}}
                                                                                                            // A zero-length array yields a zero-length schema
                                                                                                            // array rather than an unset one, so the difference
                                                                                                            // between empty and null survives a round trip.
                                                                                                            if (this.VimServerReference != null)
                {                                                                                           schemaObject.VimServerReference = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[this.VimServerReference.Length];
                                                                                                            for (int i = 0; i < this.VimServerReference.Length; i++)
                                                                                                            {                                                                               schemaObject.VimServerReference[i] = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.VimServerReference[i].GetSchemaObject();}}
                                                                                                                // The caller receives an object and has to cast it
                                                                                                                // to VELLATROVimServerReferencesType.
                                                                                                                return schemaObject;
		}
		
        /// <summary>
        /// Replaces the data with a fresh GET. Exceptions are converted with ExceptionUtil, and a
        /// failed call leaves the current state as it was.
        /// </summary>
        public override void UpdateViewData()
        {                                                                                                           EvteTo.VimAutomation.Cloud.Schema.VELLATROVimServerReferencesType schemaObject = null;

                                                                                                                    // GetHref supplies the address for a GET typed to
                                                                                                                    // the schema class, and ExceptionUtil turns any
                                                                                                                    // failure into the exception thrown to the caller.
                                                                                                                    try                                                                 {                                                                                                           schemaObject = this.Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VELLATROVimServerReferencesType>(this.GetHref());                    }
                                                                                                                    catch(Exception e)
                                                                                                                    {                                                                                   throw ExceptionUtil.ConvertException(e, Client);                            }

                                                                                                                    // Outside the try block, so only a successful
                                                                                                                    // response gets here, and errors thrown during
                                                                                                                    // population are not passed through ExceptionUtil.
                                                                                                                    this.PopulateFromSchemaObject(schemaObject, Client);
        }
		#endregion
	}
}
