using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace InternalVimApi_51 {
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[Serializable()]
	[XmlType(Namespace="urn:internalvim25")]
	[DesignerCategory("code")]
	public class UpdateConsoleIpRouteConfigRequestType {
		
		private ManagedObjectReference _thisField;
		
		private HostIpRouteConfig configField;
		
		public ManagedObjectReference _this {
			get {
				return this._thisField;
			}
			set {
				this._thisField = value;
			}
		}
		
		public HostIpRouteConfig config {
			get {
				return this.configField;
			}
			set {
				this.configField = value;
			}
		}
	}
}
