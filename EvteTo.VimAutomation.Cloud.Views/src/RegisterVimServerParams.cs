/*
 * Pairs a VimServer view with a ShieldManager view as one parameter object, converting both from a
 * RegisterVimServerParamsType and back into one.
 */
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views
{
	public class RegisterVimServerParams : SchemaConvertable
	{
		
		private VimServer _vimServer;
		private ShieldManager _shieldManager;
		
		internal RegisterVimServerParams(RegisterVimServerParamsType schemaObject, CloudClient client)
		: base(schemaObject, client)
		{
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		/// <summary>
		/// Both members are overwritten on every populate with whatever ConvertFromSchemaObject
		/// returns for the corresponding schema value.
		/// </summary>
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			base.PopulateFromSchemaObject(schemaObjectData, client);
			RegisterVimServerParamsType schemaObject1 = (RegisterVimServerParamsType) schemaObjectData;
			_vimServer = SchemaConvertable.ConvertFromSchemaObject<VimServer>(schemaObject1.VimServer, client);
			_shieldManager = SchemaConvertable.ConvertFromSchemaObject<ShieldManager>(schemaObject1.ShieldManager, client);
			AfterUpdateFromServer();
		}
		
		public RegisterVimServerParams()
		{
		}
		
		public VimServer VimServer
		{
			get
			{
				return (VimServer) _vimServer;
			}
			set
			{
				_vimServer = value;
			}
		}
		
		public ShieldManager ShieldManager
		{
			get
			{
				return (ShieldManager) _shieldManager;
			}
			set
			{
				_shieldManager = value;
			}
		}
		
		/// <summary>
		/// A null VimServer or ShieldManager leaves the matching schema member unset; each non-null
		/// one is converted through its own GetSchemaObject.
		/// </summary>
		internal override object GetSchemaObject()
		{
			RegisterVimServerParamsType result = new RegisterVimServerParamsType();
			if (VimServer != null)
			{
				result.VimServer = (VimServerType) VimServer.GetSchemaObject();
			}
			if (ShieldManager != null)
			{
				result.ShieldManager = (ShieldManagerType) ShieldManager.GetSchemaObject();
			}
			return result;
		}
	}
}
