/*
 * Maps SyslogServerSettingsType to a view with two syslog server address strings, SyslogServerIp1
 * and SyslogServerIp2. It derives from SchemaConvertable, so only these two values move in each
 * direction, with no extension data, links or Specified flags.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views {
	public class SyslogServerSettings : SchemaConvertable {
		private string _syslogServerIp1;
		private string _syslogServerIp2;
		
		internal SyslogServerSettings(SyslogServerSettingsType schemaObject, CloudClient client) : base(schemaObject, client) {
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			SyslogServerSettingsType schemaObject = (SyslogServerSettingsType)schemaObjectData;

			_syslogServerIp1 = schemaObject.SyslogServerIp1;
			_syslogServerIp2 = schemaObject.SyslogServerIp2;
			AfterUpdateFromServer();
		}

		public SyslogServerSettings() {}

		public string SyslogServerIp1 {
			get	{ return _syslogServerIp1; }
			set { _syslogServerIp1 = value; }
		}

		public string SyslogServerIp2 {
			get	{ return _syslogServerIp2; }
			set { _syslogServerIp2 = value; }
		}

		/// <summary>
		/// Builds a new schema object on each call; null addresses are written as null.
		/// </summary>
		internal override object GetSchemaObject() {
			SyslogServerSettingsType schemaObject = new SyslogServerSettingsType();

			schemaObject.SyslogServerIp1 = SyslogServerIp1;
			schemaObject.SyslogServerIp2 = SyslogServerIp2;
			return schemaObject;
		}
	}
}
