/*
 * Immutable view of one annotation, a name/value pair attached to an inventory entity, plus a
 * small mutable holder for custom field definitions. The annotation keeps only the entity id and
 * resolves the entity through the inventory service the first time AnnotatedEntity is read. Client
 * does not return the stored client reference; each read looks the client up by connection id
 * through the service factory's client manager.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.AnnotationManagement
{
	using System;

	using EvteTo.VimAutomation.ViCore.Interop.V1;
	using EvteTo.VimAutomation.ViCore.Types.V1;
	using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
	using EvteTo.VimAutomation.ViCore.Util10;
	using EvteTo.VimAutomation.ViCore.Interop.V1.AnnotationManagement;

	public class AnnotationImpl : VersionedObjectImpl
							  , AnnotationInterop
	{
		#region Private Members

		private readonly string _name;
		private readonly VIAutomation _client;
		/// <summary>
		/// Filled lazily by InitializeAnnotatedEntity, which is why it is not readonly. A null
		/// result is not remembered, so the lookup repeats on the next read.
		/// </summary>
		private InventoryItem _annotatedEntity;
		private readonly string _annotatedEntityId;
		private readonly string _value;
		private readonly string _connectionId;
        private readonly string _uid;

		#endregion

		#region AnnotationInterop Members

		public string AnnotatedEntityId
		{
			get { return _annotatedEntityId; }
		}

		public InventoryItem AnnotatedEntity
		{
			get
			{
				if (_annotatedEntity == null)
				{
					InitializeAnnotatedEntity();
				}
				return _annotatedEntity;
			}
		}

		#endregion

		#region Annotation Members

		public string Name
		{
			get { return _name; }
		}

		public string Value
		{
			get { return _value; }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// The connection id is captured from the client here, so later Client reads go through the
		/// client manager rather than the passed instance.
		/// </summary>
		internal AnnotationImpl(string annotatedEntityId, string annotatedEntityUid, string name, string value, VIAutomation client)
		{
			_annotatedEntityId = annotatedEntityId;
			_name = name;
			_value = value;
			_client = client;
			_connectionId = client.ConnectionId;
		    // The uid is the entity's distinguished name extended by one relative name of type
		    // AnnotationValue, with the annotation name as its value.
		    _uid = Sdk.Types.V1.DistinguishedName.AppendRdn(annotatedEntityUid, "AnnotationValue", _name);
		}

        #endregion

		private void InitializeAnnotatedEntity()
		{
			// The stored client is cast to VimClient, so this lookup requires the constructor to
			// have received a VimClient; any other client type makes the cast throw.
			_annotatedEntity = (InventoryItem)((VimClient)_client).InventoryService.GetInventory(_annotatedEntityId);
		}

		#region VIObjectCoreInterop/InventoryItemInterop Members

		VIAutomation VIObjectCoreInterop.Client
		{
			get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
		}

		#endregion

        #region DistinguishedObject Members

        /// <summary>
        /// The unique identifier of the annotation.
        /// </summary>
        public string Uid
        {
            get { return _uid; }
        }

        /// <summary>
        /// Returns the string representing the annotation.
        /// </summary>
        /// <returns>Name:Value</returns>
        public override string ToString()
        {
            return String.Format("{0}:{1}", Name, Value);
        }
        #endregion
    }

    #region CustomFieldDefinition

    /// <summary>
    /// Plain mutable record of a custom field's integer key, name and managed object type, all
    /// settable after construction.
    /// </summary>
    internal class CustomFieldDefinition
    {
        private int _key;
        private string _moType;
        private string _name;

        public CustomFieldDefinition(int key, string name, string moType)
        {
            _key = key;
            _name = name;
            _moType = moType;
        }

        public int Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string MoType
        {
            get
            {
                return _moType;
            }
            set
            {
                _moType = value;
            }
        }

    }
    #endregion
}
