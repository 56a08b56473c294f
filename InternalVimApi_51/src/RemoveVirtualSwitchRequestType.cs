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
	public class RemoveVirtualSwitchRequestType {
		
		private ManagedObjectReference _thisField;
		
		private string vswitchNameField;
		
		public ManagedObjectReference _this {
			get {
				return this._thisField;
			}
			set {
				this._thisField = value;
			}
		}
		
		public string vswitchName {
			get {
				return this.vswitchNameField;
			}
			set {
				this.vswitchNameField = value;
			}
		}
	}
}
