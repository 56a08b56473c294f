using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace InternalVimApi_51
{
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class UploadLicenseFileRequestType
	{
		private ManagedObjectReference _thisField;

		private LicenseAssignmentManagerLicenseFileDescriptor licenseFileField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public LicenseAssignmentManagerLicenseFileDescriptor licenseFile
		{
			get
			{
				return licenseFileField;
			}
			set
			{
				licenseFileField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class UpdateUsageRequestType
	{
		private ManagedObjectReference _thisField;

		private string entityIdField;

		private int valueField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public string entityId
		{
			get
			{
				return entityIdField;
			}
			set
			{
				entityIdField = value;
			}
		}

		public int value
		{
			get
			{
				return valueField;
			}
			set
			{
				valueField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class UnregisterEntityRequestType
	{
		private ManagedObjectReference _thisField;

		private string entityIdField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public string entityId
		{
			get
			{
				return entityIdField;
			}
			set
			{
				entityIdField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class RegisterEntityRequestType
	{
		private ManagedObjectReference _thisField;

		private string entityIdField;

		private string productNameField;

		private string productVersionField;

		private string displayNameField;

		private int costField;

		private bool costFieldSpecified;

		private DateTime evaluationExpiryField;

		private bool evaluationExpiryFieldSpecified;

		private string evaluationKeyField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public string entityId
		{
			get
			{
				return entityIdField;
			}
			set
			{
				entityIdField = value;
			}
		}

		public string productName
		{
			get
			{
				return productNameField;
			}
			set
			{
				productNameField = value;
			}
		}

		public string productVersion
		{
			get
			{
				return productVersionField;
			}
			set
			{
				productVersionField = value;
			}
		}

		public string displayName
		{
			get
			{
				return displayNameField;
			}
			set
			{
				displayNameField = value;
			}
		}

		public int cost
		{
			get
			{
				return costField;
			}
			set
			{
				costField = value;
			}
		}

		[XmlIgnore]
		public bool costSpecified
		{
			get
			{
				return costFieldSpecified;
			}
			set
			{
				costFieldSpecified = value;
			}
		}

		public DateTime evaluationExpiry
		{
			get
			{
				return evaluationExpiryField;
			}
			set
			{
				evaluationExpiryField = value;
			}
		}

		[XmlIgnore]
		public bool evaluationExpirySpecified
		{
			get
			{
				return evaluationExpiryFieldSpecified;
			}
			set
			{
				evaluationExpiryFieldSpecified = value;
			}
		}

		public string evaluationKey
		{
			get
			{
				return evaluationKeyField;
			}
			set
			{
				evaluationKeyField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class UpdateFeatureInUseRequestType
	{
		private ManagedObjectReference _thisField;

		private string entityIdField;

		private string featureField;

		private bool inUseField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public string entityId
		{
			get
			{
				return entityIdField;
			}
			set
			{
				entityIdField = value;
			}
		}

		public string feature
		{
			get
			{
				return featureField;
			}
			set
			{
				featureField = value;
			}
		}

		public bool inUse
		{
			get
			{
				return inUseField;
			}
			set
			{
				inUseField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class IsFeatureAvailableRequestType
	{
		private ManagedObjectReference _thisField;

		private LicenseAssignmentManagerEntityFeaturePair[] entityFeaturePairField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		[XmlElement("entityFeaturePair")]
		public LicenseAssignmentManagerEntityFeaturePair[] entityFeaturePair
		{
			get
			{
				return entityFeaturePairField;
			}
			set
			{
				entityFeaturePairField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class QueryAssignedLicensesRequestType
	{
		private ManagedObjectReference _thisField;

		private string entityIdField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public string entityId
		{
			get
			{
				return entityIdField;
			}
			set
			{
				entityIdField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class RemoveAssignedLicenseRequestType
	{
		private ManagedObjectReference _thisField;

		private string entityIdField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public string entityId
		{
			get
			{
				return entityIdField;
			}
			set
			{
				entityIdField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class UpdateAssignedLicenseRequestType
	{
		private ManagedObjectReference _thisField;

		private string entityField;

		private string licenseKeyField;

		private string entityDisplayNameField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public string entity
		{
			get
			{
				return entityField;
			}
			set
			{
				entityField = value;
			}
		}

		public string licenseKey
		{
			get
			{
				return licenseKeyField;
			}
			set
			{
				licenseKeyField = value;
			}
		}

		public string entityDisplayName
		{
			get
			{
				return entityDisplayNameField;
			}
			set
			{
				entityDisplayNameField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class QueryIPAllocationsRequestType
	{
		private ManagedObjectReference _thisField;

		private ManagedObjectReference dcField;

		private int poolIdField;

		private string extensionKeyField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public ManagedObjectReference dc
		{
			get
			{
				return dcField;
			}
			set
			{
				dcField = value;
			}
		}

		public int poolId
		{
			get
			{
				return poolIdField;
			}
			set
			{
				poolIdField = value;
			}
		}

		public string extensionKey
		{
			get
			{
				return extensionKeyField;
			}
			set
			{
				extensionKeyField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class ReleaseIpAllocationRequestType
	{
		private ManagedObjectReference _thisField;

		private ManagedObjectReference dcField;

		private int poolIdField;

		private string allocationIdField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public ManagedObjectReference dc
		{
			get
			{
				return dcField;
			}
			set
			{
				dcField = value;
			}
		}

		public int poolId
		{
			get
			{
				return poolIdField;
			}
			set
			{
				poolIdField = value;
			}
		}

		public string allocationId
		{
			get
			{
				return allocationIdField;
			}
			set
			{
				allocationIdField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class AllocateIpv6AddressRequestType
	{
		private ManagedObjectReference _thisField;

		private ManagedObjectReference dcField;

		private int poolIdField;

		private string allocationIdField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public ManagedObjectReference dc
		{
			get
			{
				return dcField;
			}
			set
			{
				dcField = value;
			}
		}

		public int poolId
		{
			get
			{
				return poolIdField;
			}
			set
			{
				poolIdField = value;
			}
		}

		public string allocationId
		{
			get
			{
				return allocationIdField;
			}
			set
			{
				allocationIdField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class AllocateIpv4AddressRequestType
	{
		private ManagedObjectReference _thisField;

		private ManagedObjectReference dcField;

		private int poolIdField;

		private string allocationIdField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public ManagedObjectReference dc
		{
			get
			{
				return dcField;
			}
			set
			{
				dcField = value;
			}
		}

		public int poolId
		{
			get
			{
				return poolIdField;
			}
			set
			{
				poolIdField = value;
			}
		}

		public string allocationId
		{
			get
			{
				return allocationIdField;
			}
			set
			{
				allocationIdField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class DestroyIpPoolRequestType
	{
		private ManagedObjectReference _thisField;

		private ManagedObjectReference dcField;

		private int idField;

		private bool forceField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public ManagedObjectReference dc
		{
			get
			{
				return dcField;
			}
			set
			{
				dcField = value;
			}
		}

		public int id
		{
			get
			{
				return idField;
			}
			set
			{
				idField = value;
			}
		}

		public bool force
		{
			get
			{
				return forceField;
			}
			set
			{
				forceField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class UpdateIpPoolRequestType
	{
		private ManagedObjectReference _thisField;

		private ManagedObjectReference dcField;

		private IpPool poolField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public ManagedObjectReference dc
		{
			get
			{
				return dcField;
			}
			set
			{
				dcField = value;
			}
		}

		public IpPool pool
		{
			get
			{
				return poolField;
			}
			set
			{
				poolField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class CreateIpPoolRequestType
	{
		private ManagedObjectReference _thisField;

		private ManagedObjectReference dcField;

		private IpPool poolField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public ManagedObjectReference dc
		{
			get
			{
				return dcField;
			}
			set
			{
				dcField = value;
			}
		}

		public IpPool pool
		{
			get
			{
				return poolField;
			}
			set
			{
				poolField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class QueryIpPoolsRequestType
	{
		private ManagedObjectReference _thisField;

		private ManagedObjectReference dcField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public ManagedObjectReference dc
		{
			get
			{
				return dcField;
			}
			set
			{
				dcField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class InternalQueryLatestVmStatsRequestType
	{
		private ManagedObjectReference _thisField;

		private ManagedObjectReference vmField;

		private string[] statsSetField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public ManagedObjectReference vm
		{
			get
			{
				return vmField;
			}
			set
			{
				vmField = value;
			}
		}

		[XmlElement("statsSet")]
		public string[] statsSet
		{
			get
			{
				return statsSetField;
			}
			set
			{
				statsSetField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class PublishMediaToLibraryRequestType
	{
		private ManagedObjectReference _thisField;

		private ManagedObjectReference srcDcField;

		private string srcNameField;

		private string libKeyField;

		private ImageLibraryManagerMediaInfo metadataField;

		private KeyValue[] headersField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public ManagedObjectReference srcDc
		{
			get
			{
				return srcDcField;
			}
			set
			{
				srcDcField = value;
			}
		}

		public string srcName
		{
			get
			{
				return srcNameField;
			}
			set
			{
				srcNameField = value;
			}
		}

		public string libKey
		{
			get
			{
				return libKeyField;
			}
			set
			{
				libKeyField = value;
			}
		}

		public ImageLibraryManagerMediaInfo metadata
		{
			get
			{
				return metadataField;
			}
			set
			{
				metadataField = value;
			}
		}

		[XmlElement("headers")]
		public KeyValue[] headers
		{
			get
			{
				return headersField;
			}
			set
			{
				headersField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class ExportMediaToLibraryRequestType
	{
		private ManagedObjectReference _thisField;

		private ManagedObjectReference srcDcField;

		private string srcNameField;

		private string libKeyField;

		private ImageLibraryManagerMediaInfo metadataField;

		private KeyValue[] headersField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public ManagedObjectReference srcDc
		{
			get
			{
				return srcDcField;
			}
			set
			{
				srcDcField = value;
			}
		}

		public string srcName
		{
			get
			{
				return srcNameField;
			}
			set
			{
				srcNameField = value;
			}
		}

		public string libKey
		{
			get
			{
				return libKeyField;
			}
			set
			{
				libKeyField = value;
			}
		}

		public ImageLibraryManagerMediaInfo metadata
		{
			get
			{
				return metadataField;
			}
			set
			{
				metadataField = value;
			}
		}

		[XmlElement("headers")]
		public KeyValue[] headers
		{
			get
			{
				return headersField;
			}
			set
			{
				headersField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class ImportLibraryMediaRequestType
	{
		private ManagedObjectReference _thisField;

		private string urlField;

		private string sslThumbprintField;

		private KeyValue[] headersField;

		private ManagedObjectReference dstDcField;

		private string dstNameField;

		private bool forceField;

		private bool forceFieldSpecified;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public string url
		{
			get
			{
				return urlField;
			}
			set
			{
				urlField = value;
			}
		}

		public string sslThumbprint
		{
			get
			{
				return sslThumbprintField;
			}
			set
			{
				sslThumbprintField = value;
			}
		}

		[XmlElement("headers")]
		public KeyValue[] headers
		{
			get
			{
				return headersField;
			}
			set
			{
				headersField = value;
			}
		}

		public ManagedObjectReference dstDc
		{
			get
			{
				return dstDcField;
			}
			set
			{
				dstDcField = value;
			}
		}

		public string dstName
		{
			get
			{
				return dstNameField;
			}
			set
			{
				dstNameField = value;
			}
		}

		public bool force
		{
			get
			{
				return forceField;
			}
			set
			{
				forceField = value;
			}
		}

		[XmlIgnore]
		public bool forceSpecified
		{
			get
			{
				return forceFieldSpecified;
			}
			set
			{
				forceFieldSpecified = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class RemoveLibraryRequestType
	{
		private ManagedObjectReference _thisField;

		private string libKeyField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public string libKey
		{
			get
			{
				return libKeyField;
			}
			set
			{
				libKeyField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class UpdateLibraryRequestType
	{
		private ManagedObjectReference _thisField;

		private string libKeyField;

		private string libNameField;

		private string sslThumbprintField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public string libKey
		{
			get
			{
				return libKeyField;
			}
			set
			{
				libKeyField = value;
			}
		}

		public string libName
		{
			get
			{
				return libNameField;
			}
			set
			{
				libNameField = value;
			}
		}

		public string sslThumbprint
		{
			get
			{
				return sslThumbprintField;
			}
			set
			{
				sslThumbprintField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class AddLibraryRequestType
	{
		private ManagedObjectReference _thisField;

		private string serviceUrlField;

		private string libNameField;

		private string sslThumbprintField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public string serviceUrl
		{
			get
			{
				return serviceUrlField;
			}
			set
			{
				serviceUrlField = value;
			}
		}

		public string libName
		{
			get
			{
				return libNameField;
			}
			set
			{
				libNameField = value;
			}
		}

		public string sslThumbprint
		{
			get
			{
				return sslThumbprintField;
			}
			set
			{
				sslThumbprintField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class HttpNfcLeaseProgressRequestType
	{
		private ManagedObjectReference _thisField;

		private int percentField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public int percent
		{
			get
			{
				return percentField;
			}
			set
			{
				percentField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class HttpNfcLeaseAbortRequestType
	{
		private ManagedObjectReference _thisField;

		private LocalizedMethodFault faultField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public LocalizedMethodFault fault
		{
			get
			{
				return faultField;
			}
			set
			{
				faultField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class HttpNfcLeaseCompleteRequestType
	{
		private ManagedObjectReference _thisField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class HttpNfcLeaseGetManifestRequestType
	{
		private ManagedObjectReference _thisField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class ApplyEvcModeRequestType
	{
		private ManagedObjectReference _thisField;

		private EVCMode evcModeField;

		private bool ignoreVmEvcAdmissionFaultsField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public EVCMode evcMode
		{
			get
			{
				return evcModeField;
			}
			set
			{
				evcModeField = value;
			}
		}

		public bool ignoreVmEvcAdmissionFaults
		{
			get
			{
				return ignoreVmEvcAdmissionFaultsField;
			}
			set
			{
				ignoreVmEvcAdmissionFaultsField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class TestEvcModeRequestType
	{
		private ManagedObjectReference _thisField;

		private EVCMode evcModeField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public EVCMode evcMode
		{
			get
			{
				return evcModeField;
			}
			set
			{
				evcModeField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class ApplyMockupFeaturesRequestType
	{
		private ManagedObjectReference _thisField;

		private HostFeatureMask[] featureMaskField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		[XmlElement("featureMask")]
		public HostFeatureMask[] featureMask
		{
			get
			{
				return featureMaskField;
			}
			set
			{
				featureMaskField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class QueryMemoryOverheadEx2RequestType
	{
		private ManagedObjectReference _thisField;

		private VirtualMachineConfigInfo vmConfigInfoField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}

		public VirtualMachineConfigInfo vmConfigInfo
		{
			get
			{
				return vmConfigInfoField;
			}
			set
			{
				vmConfigInfoField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class RetrieveManagedMethodExecuterRequestType
	{
		private ManagedObjectReference _thisField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("wsdl", "2.0.50727.42")]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "urn:internalvim25")]
	public class RetrieveDynamicTypeManagerRequestType
	{
		private ManagedObjectReference _thisField;

		public ManagedObjectReference _this
		{
			get
			{
				return _thisField;
			}
			set
			{
				_thisField = value;
			}
		}
	}
}
