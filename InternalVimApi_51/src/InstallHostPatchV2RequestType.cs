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
	public class InstallHostPatchV2RequestType {
		
		private ManagedObjectReference _thisField;
		
		private string[] metaUrlsField;
		
		private string[] bundleUrlsField;
		
		private string[] vibUrlsField;
		
		private HostPatchManagerPatchManagerOperationSpec specField;
		
		public ManagedObjectReference _this {
			get {
				return this._thisField;
			}
			set {
				this._thisField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("metaUrls")]
		public string[] metaUrls {
			get {
				return this.metaUrlsField;
			}
			set {
				this.metaUrlsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("bundleUrls")]
		public string[] bundleUrls {
			get {
				return this.bundleUrlsField;
			}
			set {
				this.bundleUrlsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("vibUrls")]
		public string[] vibUrls {
			get {
				return this.vibUrlsField;
			}
			set {
				this.vibUrlsField = value;
			}
		}
		
		public HostPatchManagerPatchManagerOperationSpec spec {
			get {
				return this.specField;
			}
			set {
				this.specField = value;
			}
		}
	}
}
