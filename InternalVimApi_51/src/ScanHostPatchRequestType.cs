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
	public class ScanHostPatchRequestType {
		
		private ManagedObjectReference _thisField;
		
		private HostPatchManagerLocator repositoryField;
		
		private string[] updateIDField;
		
		public ManagedObjectReference _this {
			get {
				return this._thisField;
			}
			set {
				this._thisField = value;
			}
		}
		
		public HostPatchManagerLocator repository {
			get {
				return this.repositoryField;
			}
			set {
				this.repositoryField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("updateID")]
		public string[] updateID {
			get {
				return this.updateIDField;
			}
			set {
				this.updateIDField = value;
			}
		}
	}
}
