/*
 * Maps SmtpSettingsType to a Resource view and back. The server port and the ssl flag are paired
 * in the schema with Specified flags, and the view models them as nullable types so that "not
 * specified" survives a round trip. Populating reads each value only when its flag is set.
 * GetSchemaObject sets the flag from whether the nullable has a value.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views {
	public class SmtpSettings : Resource {
		private bool _useAuthentication;
		private string _smtpServerName;
		/// <summary>
		/// Null means the schema did not specify a port.
		/// </summary>
		private int? _smtpServerPort;
		/// <summary>
		/// Null means the schema did not specify ssl.
		/// </summary>
		private bool? _ssl;
		private string _userName;
		private string _password;
		
		internal SmtpSettings(SmtpSettingsType schemaObject, CloudClient client) : base(schemaObject, client) {
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			SmtpSettingsType schemaObject = (SmtpSettingsType)schemaObjectData;

			_useAuthentication = schemaObject.UseAuthentication;
			_smtpServerName = schemaObject.SmtpServerName;
			// When the flag is false the field is not assigned, so it keeps its current value,
			// which is null on a newly built object.
			if (schemaObject.SmtpServerPortSpecified) {
				_smtpServerPort = schemaObject.SmtpServerPort;
			}
			if (schemaObject.sslSpecified) {
				_ssl = schemaObject.ssl;
			}
			_userName = schemaObject.UserName;
			_password = schemaObject.Password;
			AfterUpdateFromServer();
		}

		public SmtpSettings(string href, CloudClient client)
			: base(href, client) {}
		
		public SmtpSettings() {}

		public bool UseAuthentication {
			get	{ return _useAuthentication; }
			set { _useAuthentication = value; }
		}

		public string SmtpServerName {
			get	{ return _smtpServerName; }
			set { _smtpServerName = value; }
		}

		public int? SmtpServerPort {
			get	{ return _smtpServerPort; }
			set { _smtpServerPort = value; }
		}

		public bool? Ssl {
			get	{ return _ssl; }
			set { _ssl = value; }
		}

		public string UserName {
			get	{ return _userName; }
			set { _userName = value; }
		}

		public string Password {
			get	{ return _password; }
			set { _password = value; }
		}

		/// <summary>
		/// Only type and href are copied from the Resource base, together with extension data and
		/// links; all other values come from this class.
		/// </summary>
		internal override object GetSchemaObject() {
			SmtpSettingsType schemaObject = new SmtpSettingsType();

			((ResourceType)schemaObject).type = Type;
			((ResourceType)schemaObject).href = Href;
			((VCloudExtensibleType)schemaObject).AnyAttr = (XmlAttribute[]) AnyAttr;
			if (VCloudExtension != null) {
				((VCloudExtensibleType)schemaObject).VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
				for (var index = 0; index < VCloudExtension.Length; index++) {
					((VCloudExtensibleType)schemaObject).VCloudExtension[index] = (VCloudExtensionType)VCloudExtension[index].GetSchemaObject();
				}
			}
			if (Link != null) {
				((ResourceType)schemaObject).Link = new LinkType[Link.Length];
				for (var index = 0; index < Link.Length; index++) {
					((ResourceType)schemaObject).Link[index] = (LinkType)Link[index].GetSchemaObject();
				}
			}
			schemaObject.UseAuthentication = UseAuthentication;
			schemaObject.SmtpServerName = SmtpServerName;
			// Example: a port of 587 writes SmtpServerPort = 587 with the flag true. A null port
			// writes only a false flag and leaves the number at the schema object's default, which
			// XmlSerializer then leaves out.
			if (SmtpServerPort != null) {
				schemaObject.SmtpServerPort = SmtpServerPort.Value;
				schemaObject.SmtpServerPortSpecified = true;
			} else {
				schemaObject.SmtpServerPortSpecified = false;
			}
			// Same pattern as the port: a true or false Ssl is written with sslSpecified set, and
			// null only clears the flag.
			if (Ssl != null) {
				schemaObject.ssl = Ssl.Value;
				schemaObject.sslSpecified = true;
			} else {
				schemaObject.sslSpecified = false;
			}
			schemaObject.UserName = UserName;
			schemaObject.Password = Password;
			return schemaObject;
		}
	}
}
