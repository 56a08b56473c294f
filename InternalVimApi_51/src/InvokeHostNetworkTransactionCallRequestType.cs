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
	public class InvokeHostNetworkTransactionCallRequestType {
		
		private ManagedObjectReference _thisField;
		
		private string transactionIdField;
		
		private int timeoutField;
		
		private string methodNameField;
		
		private object param1Field;
		
		private object param2Field;
		
		private object param3Field;
		
		private object param4Field;
		
		public ManagedObjectReference _this {
			get {
				return this._thisField;
			}
			set {
				this._thisField = value;
			}
		}
		
		public string transactionId {
			get {
				return this.transactionIdField;
			}
			set {
				this.transactionIdField = value;
			}
		}
		
		public int timeout {
			get {
				return this.timeoutField;
			}
			set {
				this.timeoutField = value;
			}
		}
		
		public string methodName {
			get {
				return this.methodNameField;
			}
			set {
				this.methodNameField = value;
			}
		}
		
		public object param1 {
			get {
				return this.param1Field;
			}
			set {
				this.param1Field = value;
			}
		}
		
		public object param2 {
			get {
				return this.param2Field;
			}
			set {
				this.param2Field = value;
			}
		}
		
		public object param3 {
			get {
				return this.param3Field;
			}
			set {
				this.param3Field = value;
			}
		}
		
		public object param4 {
			get {
				return this.param4Field;
			}
			set {
				this.param4Field = value;
			}
		}
	}
}
