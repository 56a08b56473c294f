/*
 * Carries SMTP server settings between SmtpServerSettingsType and a VCloudExtensible view.
 * Populating copies the authentication flag, host, user name and password after the base has
 * copied the extension data. GetSchemaObject writes the same four values plus the extension data
 * into a new schema object. The password moves as a plain string in both directions, exactly as
 * the schema object holds it.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views {
	public class SmtpServerSettings : VCloudExtensible {
		private bool _isUseAuthentication;
		private string _host;
		private string _username;
		private string _password;
		
		internal SmtpServerSettings(SmtpServerSettingsType schemaObject, CloudClient client) : base(schemaObject, client) {
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		/// <summary>
		/// Base first, then a cast that throws InvalidCastException for any other schema type.
		/// Values are copied as they are, so a null host or user name stays null.
		/// </summary>
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			SmtpServerSettingsType schemaObject = (SmtpServerSettingsType)schemaObjectData;

			_isUseAuthentication = schemaObject.IsUseAuthentication;
			_host = schemaObject.Host;
			_username = schemaObject.Username;
			_password = schemaObject.Password;
			AfterUpdateFromServer();
		}

		public SmtpServerSettings() {}

		public bool IsUseAuthentication {
			get	{ return _isUseAuthentication; }
			set { _isUseAuthentication = value; }
		}

		public string Host {
			get	{ return _host; }
			set { _host = value; }
		}

		public string Username {
			get	{ return _username; }
			set { _username = value; }
		}

		public string Password {
			get	{ return _password; }
			set { _password = value; }
		}

		internal override object GetSchemaObject() {
			SmtpServerSettingsType schemaObject = new SmtpServerSettingsType();

			((VCloudExtensibleType)schemaObject).AnyAttr = (XmlAttribute[]) AnyAttr;
			// Each extension view is turned back into schema form one by one. When VCloudExtension
			// is null, the schema property is left unset rather than given an empty array.
			if (VCloudExtension != null) {
				((VCloudExtensibleType)schemaObject).VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
				for (var index = 0; index < VCloudExtension.Length; index++) {
					((VCloudExtensibleType)schemaObject).VCloudExtension[index] = (VCloudExtensionType)VCloudExtension[index].GetSchemaObject();
				}
			}
			schemaObject.IsUseAuthentication = IsUseAuthentication;
			schemaObject.Host = Host;
			schemaObject.Username = Username;
			schemaObject.Password = Password;
			return schemaObject;
		}
	}
}
