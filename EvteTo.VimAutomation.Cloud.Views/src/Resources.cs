/*
 * Converts licensing, link, media, metadata and NAT rule data between view objects and the
 * generated schema types that the REST client sends and receives. Each class has an internal
 * constructor that runs the base constructor and then PopulateFromSchemaObject. That method copies
 * a received schema object into private fields and ends with AfterUpdateFromServer.
 * GetSchemaObject goes the other way, building a fresh schema object from the current properties
 * and converting nested views through their own GetSchemaObject. LicensingReport and MetadataValue
 * can reload themselves with a GET on their href, and MetadataValue can also send a DELETE or a
 * PUT whose server task is either returned or waited on.
 */
using System;
using Error = EvteTo.VimAutomation.Cloud.Views.Error;
using LinkCollection = EvteTo.VimAutomation.Cloud.Views.LinkCollection;
using Task = EvteTo.VimAutomation.Cloud.Views.Task;
using SchemaBase=EvteTo.VimAutomation.Cloud.Schema;
using SpringRestClient=Spring.Rest.Client;
using SpringSupport=Spring.Rest.Client.Support;
using SpringHttp = Spring.Http;
namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// API data object representing summary of vRAM, vCPU and physical sockets used by a provider VDC as sum of individual resource pool consumption.
   /// </summary>
   public class LicenseMetricsInfo : Resource
   {
       /// <summary>
       /// The fields are nullable so that a metric the server omits stays null rather than becoming
       /// zero. Each one is assigned only when the matching Specified flag on the schema object is
       /// true.
       /// </summary>
       private System.Nullable<long> _vRAM;
       private System.Nullable<long> _vCPU;
       private System.Nullable<long> _runningVMs;
       private System.Nullable<long> _physicalMemoryUsed;
       private System.Nullable<int> _physicalSocketCount;
       private System.Nullable<long> _availablePhysicalMemory;
       private System.Nullable<System.DateTime> _lastUpdate;

/// <summary>
/// Used when the server has returned this object. The base constructor handles the shared resource
/// data first, and this class's own metrics are copied afterwards.
/// </summary>
internal LicenseMetricsInfo(
   SchemaBase.LicenseMetricsInfoType schemaObject,
   CloudClient client)
   : base(schemaObject, client)
{
   PopulateFromSchemaObject(schemaObject, client);
}

/// <summary>
/// The base call runs first so that inherited data is in place, and the cast throws
/// InvalidCastException for any other schema type. A field whose Specified flag is false is not
/// assigned, so on a repeated call it keeps its earlier value. For example, if VCPU was 8 and a
/// later schema object has vCPUSpecified false, VCPU stays 8.
/// </summary>
internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
{
   base.PopulateFromSchemaObject(schemaObjectData, client);

   SchemaBase.LicenseMetricsInfoType data = (SchemaBase.LicenseMetricsInfoType)schemaObjectData;
   if (data.vRAMSpecified)
   {
      _vRAM = data.vRAM;
   }
   if (data.vCPUSpecified)
   {
      _vCPU = data.vCPU;
   }
   if (data.RunningVMsSpecified)
   {
      _runningVMs = data.RunningVMs;
   }
   if (data.PhysicalMemoryUsedSpecified)
   {
      _physicalMemoryUsed = data.PhysicalMemoryUsed;
   }
   if (data.PhysicalSocketCountSpecified)
   {
      _physicalSocketCount = data.PhysicalSocketCount;
   }
   if (data.AvailablePhysicalMemorySpecified)
   {
      _availablePhysicalMemory = data.AvailablePhysicalMemory;
   }
   if (data.LastUpdateSpecified)
   {
      _lastUpdate = data.LastUpdate;
   }

   // Runs after every field is assigned, so the hook sees the complete new state.
   this.AfterUpdateFromServer();
}

/// <summary>
/// Only the href and client go to the base; every metric field stays null until something populates
/// the object.
/// </summary>
public LicenseMetricsInfo(
   string href,
   CloudClient client)
   : base(href, client)
{
}

/// <summary>
/// Default constructor for the object.
/// </summary>
public LicenseMetricsInfo()
{
}


        public System.Nullable<long> VRAM
        {
            get
            {
                return this._vRAM;
            }
            set
            {
                this._vRAM = value;
            }
        }

        public System.Nullable<long> VCPU
        {
            get
            {
                return this._vCPU;
            }
            set
            {
                this._vCPU = value;
            }
        }

        public System.Nullable<long> RunningVMs
        {
            get
            {
                return this._runningVMs;
            }
            set
            {
                this._runningVMs = value;
            }
        }

        public System.Nullable<long> PhysicalMemoryUsed
        {
            get
            {
                return this._physicalMemoryUsed;
            }
            set
            {
                this._physicalMemoryUsed = value;
            }
        }

        public System.Nullable<int> PhysicalSocketCount
        {
            get
            {
                return this._physicalSocketCount;
            }
            set
            {
                this._physicalSocketCount = value;
            }
        }

        public System.Nullable<long> AvailablePhysicalMemory
        {
            get
            {
                return this._availablePhysicalMemory;
            }
            set
            {
                this._availablePhysicalMemory = value;
            }
        }

        /// <summary>
        /// Stays null when the server sends no timestamp. GetSchemaObject then clears
        /// LastUpdateSpecified, so no value is written back.
        /// </summary>
        public System.Nullable<System.DateTime> LastUpdate
        {
            get
            {
                return this._lastUpdate;
            }
            set
            {
                this._lastUpdate = value;
            }
        }

/// <summary>
/// Builds a new schema object rather than reusing one, and copies type, href and extra attributes.
/// Extensions and links are converted element by element through their own GetSchemaObject. Each
/// nullable metric becomes a value plus a Specified flag.
/// </summary>
internal override object GetSchemaObject()
{
	SchemaBase.LicenseMetricsInfoType schemaObject = new SchemaBase.LicenseMetricsInfoType
	{
		type = this.Type,
		href = this.Href,
		AnyAttr = this.AnyAttr
	};

	// The target array is created only when the source is non-null, so a null list stays null in
	// the output. An empty source array gives an empty target array.
	if (this.VCloudExtension != null)
	{
		schemaObject.VCloudExtension = new SchemaBase.VCloudExtensionType[this.VCloudExtension.Length];
		for (int i = 0; i < this.VCloudExtension.Length; i++)
		{
			schemaObject.VCloudExtension[i] = (SchemaBase.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
		}
	}
	
	if (this.Link != null)
	{
		schemaObject.Link = new SchemaBase.LinkType[this.Link.Length];
		for (int i = 0; i < this.Link.Length; i++)
		{
			schemaObject.Link[i] = (SchemaBase.LinkType)this.Link[i].GetSchemaObject();
		}
	}
	
        // The null check has already run, so the ?? default is never reached. A null property
        // clears the flag, which marks the value as absent instead of sending it as zero.
        if(VRAM != null) {
            schemaObject.vRAM = VRAM ?? default(long);
            schemaObject.vRAMSpecified = true;
        } else {
            schemaObject.vRAMSpecified = false;
        }

        if(VCPU != null) {
            schemaObject.vCPU = VCPU ?? default(long);
            schemaObject.vCPUSpecified = true;
        } else {
            schemaObject.vCPUSpecified = false;
        }

        if(RunningVMs != null) {
            schemaObject.RunningVMs = RunningVMs ?? default(long);
            schemaObject.RunningVMsSpecified = true;
        } else {
            schemaObject.RunningVMsSpecified = false;
        }

        if(PhysicalMemoryUsed != null) {
            schemaObject.PhysicalMemoryUsed = PhysicalMemoryUsed ?? default(long);
            schemaObject.PhysicalMemoryUsedSpecified = true;
        } else {
            schemaObject.PhysicalMemoryUsedSpecified = false;
        }

        if(PhysicalSocketCount != null) {
            schemaObject.PhysicalSocketCount = PhysicalSocketCount ?? default(int);
            schemaObject.PhysicalSocketCountSpecified = true;
        } else {
            schemaObject.PhysicalSocketCountSpecified = false;
        }

        if(AvailablePhysicalMemory != null) {
            schemaObject.AvailablePhysicalMemory = AvailablePhysicalMemory ?? default(long);
            schemaObject.AvailablePhysicalMemorySpecified = true;
        } else {
            schemaObject.AvailablePhysicalMemorySpecified = false;
        }

        // A null LastUpdate leaves the schema's date at its default but with LastUpdateSpecified
        // false, so the date is flagged as not present.
        if(LastUpdate != null) {
            schemaObject.LastUpdate = LastUpdate ?? default(System.DateTime);
            schemaObject.LastUpdateSpecified = true;
        } else {
            schemaObject.LastUpdateSpecified = false;
        }

	return schemaObject;
}
   }
   /// <summary>
   /// API data object that reports the CPU and memory installed on a single ESX cluster to the vRAM service.
   /// </summary>
   public class LicensingManagedServer : SchemaConvertable
   {
       /// <summary>
       /// These are plain ints with no Specified flag, so a zero received from the schema cannot be
       /// told apart from a value the server never set.
       /// </summary>
       private int _cpu;
       private int _memoryInstalled;
       private VimObjectRef _vimObjectRef;

internal LicensingManagedServer(
   SchemaBase.LicensingManagedServerType schemaObject,
   CloudClient client)
   : base(schemaObject, client)
{
   PopulateFromSchemaObject(schemaObject, client);
}

/// <summary>
/// Overwrites all three fields on every call, with no presence checks. The reference goes through
/// ConvertFromSchemaObject, so it becomes a view object bound to the same client.
/// </summary>
internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
{
   base.PopulateFromSchemaObject(schemaObjectData, client);

   SchemaBase.LicensingManagedServerType data = (SchemaBase.LicensingManagedServerType)schemaObjectData;
   _cpu = data.cpu;
   _memoryInstalled = data.memoryInstalled;
   _vimObjectRef = ConvertFromSchemaObject<VimObjectRef>(data.VimObjectRef, client);

   this.AfterUpdateFromServer();
}

/// <summary>
/// Default constructor for the object.
/// </summary>
public LicensingManagedServer()
{
}


        /// <summary>
        /// Gets and sets the cpu property.
        /// </summary>
        public int Cpu
        {
            get
            {
                return this._cpu;
            }
            set
            {
                this._cpu = value;
            }
        }

        /// <summary>
        /// Gets and sets the memoryInstalled property.
        /// </summary>
        public int MemoryInstalled
        {
            get
            {
                return this._memoryInstalled;
            }
            set
            {
                this._memoryInstalled = value;
            }
        }

        /// <summary>
        /// Gets and Sets the vimObjectRef property.
        /// </summary>
        public VimObjectRef VimObjectRef
        {
            get
            {
                return this._vimObjectRef;
            }
            set
            {
                this._vimObjectRef = value;
            }
        }

/// <summary>
/// This class is not a Resource, so the schema object carries no href, type, links or extensions.
/// VimObjectRef is left unset when the view's reference is null.
/// </summary>
internal override object GetSchemaObject()
{
   SchemaBase.LicensingManagedServerType schemaObject = new SchemaBase.LicensingManagedServerType();
   schemaObject.memoryInstalled = MemoryInstalled;
   schemaObject.cpu = Cpu;
   if (this.VimObjectRef != null) {
      schemaObject.VimObjectRef = (SchemaBase.VimObjectRefType)this.VimObjectRef.GetSchemaObject();
   }

	return schemaObject;
}
   }
   /// <summary>
   /// API data object representing the detailed usage report of licenses by an org on an interval.
   /// </summary>
   public class LicensingReport : Resource
   {
       /// <summary>
       /// The reference date is a non-nullable DateTime, so it always holds some value even when
       /// the report has none.
       /// </summary>
       private string _productSerialNumber;
       private System.DateTime _reportDate;
       private string _signature;
       private LicensingReportSample[] _sample;

internal LicensingReport(
   SchemaBase.LicensingReportType schemaObject,
   CloudClient client)
   : base(schemaObject, client)
{
   PopulateFromSchemaObject(schemaObject, client);
}

/// <summary>
/// Scalar fields are overwritten directly. The samples are rebuilt as a new array of views that
/// share the client.
/// </summary>
internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
{
   base.PopulateFromSchemaObject(schemaObjectData, client);

   SchemaBase.LicensingReportType data = (SchemaBase.LicensingReportType)schemaObjectData;
   _productSerialNumber = data.productSerialNumber;
   _reportDate = data.reportDate;
   _signature = data.signature;
   // When the schema object carries no samples, the existing _sample array is kept instead of
   // being cleared.
   if (data.Sample != null)
   {
      _sample = new LicensingReportSample[data.Sample.Length];
      for (int i = 0; i < data.Sample.Length; i++) 
      {
          _sample[i] = ConvertFromSchemaObject<LicensingReportSample>(data.Sample[i], client);
      }
   }

   this.AfterUpdateFromServer();
}

/// <summary>
/// Creates an unloaded report that knows only its href. UpdateViewData fills in the fields with a
/// GET.
/// </summary>
public LicensingReport(
   string href,
   CloudClient client)
   : base(href, client)
{
}

/// <summary>
/// Default constructor for the object.
/// </summary>
public LicensingReport()
{
}


        /// <summary>
        /// Gets and Sets the productSerialNumber property.
        /// </summary>
        public string ProductSerialNumber
        {
            get
            {
                return this._productSerialNumber;
            }
            set
            {
                this._productSerialNumber = value;
            }
        }

        /// <summary>
        /// Gets and Sets the reportDate property.
        /// </summary>
        public System.DateTime ReportDate
        {
            get
            {
                return this._reportDate;
            }
            set
            {
                this._reportDate = value;
            }
        }

        /// <summary>
        /// Gets and Sets the signature property.
        /// </summary>
        public string Signature
        {
            get
            {
                return this._signature;
            }
            set
            {
                this._signature = value;
            }
        }

        /// <summary>
        /// Gets and Sets the sample property.
        /// </summary>
        public LicensingReportSample[] Sample
        {
            get
            {
                return this._sample;
            }
            set
            {
                this._sample = value;
            }
        }

/// <summary>
/// The signature string is copied back exactly as held, next to the serial number and date. Samples
/// are converted after the links, each through its own GetSchemaObject.
/// </summary>
internal override object GetSchemaObject()
{
   SchemaBase.LicensingReportType schemaObject = new SchemaBase.LicensingReportType
   {
      reportDate = this.ReportDate,
      productSerialNumber = this.ProductSerialNumber,
      type = this.Type,
      href = this.Href,
      signature=this.Signature, 
      AnyAttr = this.AnyAttr
   };

	if (this.VCloudExtension != null)
	{
		schemaObject.VCloudExtension = new SchemaBase.VCloudExtensionType[this.VCloudExtension.Length];
		for (int i = 0; i < this.VCloudExtension.Length; i++)
		{
			schemaObject.VCloudExtension[i] = (SchemaBase.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
		}
	}
	
	if (this.Link != null)
	{
		schemaObject.Link = new SchemaBase.LinkType[this.Link.Length];
		for (int i = 0; i < this.Link.Length; i++)
		{
			schemaObject.Link[i] = (SchemaBase.LinkType)this.Link[i].GetSchemaObject();
		}
	}
	
if(Sample != null) {
	schemaObject.Sample = new SchemaBase.LicensingReportSampleType[Sample.Length];
	for (int i = 0; i < Sample.Length; i++)
	{
		schemaObject.Sample[i] = (SchemaBase.LicensingReportSampleType)Sample[i].GetSchemaObject();
	}
}

	return schemaObject;
}
/// <summary>
/// Reloads the report with a GET on GetHref(), deserialized as LicensingReportType. Any failure is
/// rethrown as the exception that ExceptionUtil.ConvertException builds from it and the client.
/// </summary>
public override void UpdateViewData()
{
    SchemaBase.LicensingReportType responseSchemaObject;
    try
    {
        responseSchemaObject = this.Client.RestClient.GetForObject<SchemaBase.LicensingReportType>(GetHref());
    }
    catch (Exception ex)
    {
        throw ExceptionUtil.ConvertException(ex, this.Client);
    }
    // Reached only after a successful response, so a failed request leaves the current field
    // values untouched.
    this.PopulateFromSchemaObject(responseSchemaObject, this.Client);
}
   }
   /// <summary>
   /// API data object containing a list of references to LicensingReport instance objects.
   /// </summary>
   public class LicensingReportList : SchemaConvertable
   {
       /// <summary>
       /// Holds links that point to the individual reports, not the report contents; each one has
       /// to be fetched separately.
       /// </summary>
       private LinkCollection _report;

internal LicensingReportList(
   SchemaBase.LicensingReportListType schemaObject,
   CloudClient client)
   : base(schemaObject, client)
{
   PopulateFromSchemaObject(schemaObject, client);
}

internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
{
   base.PopulateFromSchemaObject(schemaObjectData, client);

   // The cast throws InvalidCastException if the object passed in is not a
   // LicensingReportListType.
   SchemaBase.LicensingReportListType data = (SchemaBase.LicensingReportListType)schemaObjectData;
   if (data.Report != null)
   {
       // A Link array sized to the schema list is cast to LinkCollection and then filled by index,
       // so the collection relies on that indexer and that length. When the schema has no Report
       // entries, the previous collection is kept.
       _report = (LinkCollection)new Link[data.Report.Length];
      for (int i = 0; i < data.Report.Length; i++) 
      {
          _report[i] = ConvertFromSchemaObject<Link>(data.Report[i], client);
      }
   }

   this.AfterUpdateFromServer();
}

/// <summary>
/// Default constructor for the object.
/// </summary>
public LicensingReportList()
{
}


        /// <summary>
        /// Gets and Sets the organization's list of license reports.
        /// </summary>
        public LinkCollection Report
        {
            get
            {
                return this._report;
            }
            set
            {
                this._report = value;
            }
        }

/// <summary>
/// Each link is turned back into a LinkType. A null Report leaves the schema's list null, and an
/// empty Report gives an empty list.
/// </summary>
internal override object GetSchemaObject()
{
   SchemaBase.LicensingReportListType schemaObject = new SchemaBase.LicensingReportListType();
if(Report != null) {
	schemaObject.Report = new SchemaBase.LinkType[Report.Length];
	for (int i = 0; i < Report.Length; i++)
	{
		schemaObject.Report[i] = (SchemaBase.LinkType)Report[i].GetSchemaObject();
	}
}

	return schemaObject;
}
   }
   /// <summary>
   /// API data object representing a snapshot of a single VM, whose vRAM and vCPU counts are reported to the vRAM service.
   /// </summary>
   public class LicensingVirtualMachine : SchemaConvertable
   {
       /// <summary>
       /// These are plain ints, written back unconditionally, so a VM with no value set is sent as
       /// 0.
       /// </summary>
       private int _cpu;
       private int _memory;
       private VimObjectRef _vimObjectRef;

internal LicensingVirtualMachine(
   SchemaBase.LicensingVirtualMachineType schemaObject,
   CloudClient client)
   : base(schemaObject, client)
{
   PopulateFromSchemaObject(schemaObject, client);
}

/// <summary>
/// Copies the counts and converts the VimObjectRef into a view with the same client. There are no
/// presence flags, so every call replaces all three fields.
/// </summary>
internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
{
   base.PopulateFromSchemaObject(schemaObjectData, client);

   SchemaBase.LicensingVirtualMachineType data = (SchemaBase.LicensingVirtualMachineType)schemaObjectData;
   _cpu = data.cpu;
   _memory = data.memory;
   _vimObjectRef = ConvertFromSchemaObject<VimObjectRef>(data.VimObjectRef, client);

   this.AfterUpdateFromServer();
}

/// <summary>
/// Default constructor for the object.
/// </summary>
public LicensingVirtualMachine()
{
}


        /// <summary>
        /// Gets and Sets the vCPU count.
        /// </summary>
        public int Cpu
        {
            get
            {
                return this._cpu;
            }
            set
            {
                this._cpu = value;
            }
        }

        /// <summary>
        /// Gets and Sets the vRAM size.
        /// </summary>
        public int Memory
        {
            get
            {
                return this._memory;
            }
            set
            {
                this._memory = value;
            }
        }

        /// <summary>
        /// Gets and Sets the vimObjectRef property.
        /// </summary>
        public VimObjectRef VimObjectRef
        {
            get
            {
                return this._vimObjectRef;
            }
            set
            {
                this._vimObjectRef = value;
            }
        }

/// <summary>
/// Cpu and Memory are always written. The reference is added only when it is non-null, so a missing
/// one is left unset in the output.
/// </summary>
internal override object GetSchemaObject()
{
   SchemaBase.LicensingVirtualMachineType schemaObject = new SchemaBase.LicensingVirtualMachineType
   {
      cpu = this.Cpu,
      memory = this.Memory
   };
   if (this.VimObjectRef != null) {
      schemaObject.VimObjectRef = (SchemaBase.VimObjectRefType)this.VimObjectRef.GetSchemaObject();
   }

	return schemaObject;
}
   }
   /// <summary>
   /// Represents a hyperlink with a relationship and hypermedia type.
   /// </summary>
   public class Link : Reference
   {
       /// <summary>
       /// The relationship string is copied exactly as given, with no check against any set of
       /// known values.
       /// </summary>
       private string _rel;

internal Link(
   SchemaBase.LinkType schemaObject,
   CloudClient client)
   : base(schemaObject, client)
{
   PopulateFromSchemaObject(schemaObject, client);
}

/// <summary>
/// The id, name, type and href come from the base Reference population; only rel belongs to a link
/// itself.
/// </summary>
internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
{
   base.PopulateFromSchemaObject(schemaObjectData, client);

   SchemaBase.LinkType data = (SchemaBase.LinkType)schemaObjectData;
   _rel = data.rel;

   this.AfterUpdateFromServer();
}

/// <summary>
/// Default constructor for the object.
/// </summary>
public Link()
{
}


        /// <summary>
        /// Gets and Sets the defining relationship of the link.
        /// </summary>
        public string Rel
        {
            get
            {
                return this._rel;
            }
            set
            {
                this._rel = value;
            }
        }

/// <summary>
/// Writes id, name, rel, type, href and extra attributes. Extensions are the only nested items
/// converted here, each one through its own GetSchemaObject.
/// </summary>
internal override object GetSchemaObject()
{
   SchemaBase.LinkType schemaObject = new SchemaBase.LinkType
   {
      id = this.Id,
      name = this.Name,
      rel = this.Rel,
      type = this.Type,
      href = this.Href,
      AnyAttr = this.AnyAttr
   };

	if (this.VCloudExtension != null)
	{
		schemaObject.VCloudExtension = new SchemaBase.VCloudExtensionType[this.VCloudExtension.Length];
		for (int i = 0; i < this.VCloudExtension.Length; i++)
		{
			schemaObject.VCloudExtension[i] = (SchemaBase.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
		}
	}
	
	return schemaObject;
}
   }
   /// <summary>
   /// Parameters for operations that insert or eject media from a VM.
   /// </summary>
   public class MediaInsertOrEjectParams : VCloudExtensible
   {
       /// <summary>
       /// This holds a reference to the media to insert or eject, not the media object itself.
       /// </summary>
       private Reference _media;

internal MediaInsertOrEjectParams(
   SchemaBase.MediaInsertOrEjectParamsType schemaObject,
   CloudClient client)
   : base(schemaObject, client)
{
   PopulateFromSchemaObject(schemaObject, client);
}

internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
{
   base.PopulateFromSchemaObject(schemaObjectData, client);

   SchemaBase.MediaInsertOrEjectParamsType data = (SchemaBase.MediaInsertOrEjectParamsType)schemaObjectData;
   // Converts the schema reference into a Reference view that shares the client used for this
   // object.
   _media = ConvertFromSchemaObject<Reference>(data.Media, client);

   this.AfterUpdateFromServer();
}

/// <summary>
/// Default constructor for the object.
/// </summary>
public MediaInsertOrEjectParams()
{
}


        /// <summary>
        /// Gets and Sets the media property.
        /// </summary>
        public Reference Media
        {
            get
            {
                return this._media;
            }
            set
            {
                this._media = value;
            }
        }

/// <summary>
/// Carries only extra attributes, extensions and the media reference. A null Media leaves the
/// schema's Media element unset.
/// </summary>
internal override object GetSchemaObject()
{
   SchemaBase.MediaInsertOrEjectParamsType schemaObject = new SchemaBase.MediaInsertOrEjectParamsType
   {
      AnyAttr = this.AnyAttr
   };

	if (this.VCloudExtension != null)
	{
		schemaObject.VCloudExtension = new SchemaBase.VCloudExtensionType[this.VCloudExtension.Length];
		for (int i = 0; i < this.VCloudExtension.Length; i++)
		{
			schemaObject.VCloudExtension[i] = (SchemaBase.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
		}
	}
	
if (this.Media != null) {
   schemaObject.Media = (SchemaBase.ReferenceType)this.Media.GetSchemaObject();
}
	return schemaObject;
}
   }
   /// <summary>
   /// Represents a metadata entry in the metadata store.
   /// </summary>
   public class MetadataEntry : Resource
   {
       /// <summary>
       /// Key and value are plain strings, so null stays null in both directions.
       /// </summary>
       private string _key;
       private string _value;

internal MetadataEntry(
   SchemaBase.MetadataEntryType schemaObject,
   CloudClient client)
   : base(schemaObject, client)
{
   PopulateFromSchemaObject(schemaObject, client);
}

/// <summary>
/// The inherited resource data is filled first. Key and value are then replaced on every call, even
/// when the schema holds null for them.
/// </summary>
internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
{
   base.PopulateFromSchemaObject(schemaObjectData, client);

   SchemaBase.MetadataEntryType data = (SchemaBase.MetadataEntryType)schemaObjectData;
   _key = data.Key;
   _value = data.Value;

   this.AfterUpdateFromServer();
}

/// <summary>
/// Creates an entry that knows only its href; key and value stay null until the object is
/// populated.
/// </summary>
public MetadataEntry(
   string href,
   CloudClient client)
   : base(href, client)
{
}

/// <summary>
/// Default constructor for the object.
/// </summary>
public MetadataEntry()
{
}


        /// <summary>
        /// Gets or sets a key of a metadata key-value pair.
        /// </summary>
        public string Key
        {
            get
            {
                return this._key;
            }
            set
            {
                this._key = value;
            }
        }

        /// <summary>
        /// Gets or sets a value of a metadata key-value pair. 
        /// </summary>
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

/// <summary>
/// Resource data, extensions and links are converted first, and the key-value pair is assigned
/// afterwards as plain strings.
/// </summary>
internal override object GetSchemaObject()
{
   SchemaBase.MetadataEntryType schemaObject = new SchemaBase.MetadataEntryType
   {
      type = this.Type,
      href = this.Href,
      AnyAttr = this.AnyAttr
   };

	if (this.VCloudExtension != null)
	{
		schemaObject.VCloudExtension = new SchemaBase.VCloudExtensionType[this.VCloudExtension.Length];
		for (int i = 0; i < this.VCloudExtension.Length; i++)
		{
			schemaObject.VCloudExtension[i] = (SchemaBase.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
		}
	}
	
	if (this.Link != null)
	{
		schemaObject.Link = new SchemaBase.LinkType[this.Link.Length];
		for (int i = 0; i < this.Link.Length; i++)
		{
			schemaObject.Link[i] = (SchemaBase.LinkType)this.Link[i].GetSchemaObject();
		}
	}
	
   schemaObject.Key = this.Key;
   schemaObject.Value = this.Value;
	return schemaObject;
}
   }
   /// <summary>
   /// Represents the value of a metadata entry in the metadata store.
   /// </summary>
   public class MetadataValue : Resource
   {
       private string _value;

internal MetadataValue(
   SchemaBase.MetadataValueType schemaObject,
   CloudClient client)
   : base(schemaObject, client)
{
   PopulateFromSchemaObject(schemaObject, client);
}

/// <summary>
/// Only the value string is specific to this class; links, extensions and href come from the base
/// population.
/// </summary>
internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
{
   base.PopulateFromSchemaObject(schemaObjectData, client);

   SchemaBase.MetadataValueType data = (SchemaBase.MetadataValueType)schemaObjectData;
   _value = data.Value;

   this.AfterUpdateFromServer();
}

public MetadataValue(
   string href,
   CloudClient client)
   : base(href, client)
{
}

/// <summary>
/// Default constructor for the object.
/// </summary>
public MetadataValue()
{
}


        /// <summary>
        /// Gets or sets the value of a metadata entry.
        /// </summary>
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

/// <summary>
/// Mirrors the population order: resource data, then extensions and links, then the value string.
/// </summary>
internal override object GetSchemaObject()
{
   SchemaBase.MetadataValueType schemaObject = new SchemaBase.MetadataValueType
   {
      type = this.Type,
      href = this.Href,
      AnyAttr = this.AnyAttr
   };

	if (this.VCloudExtension != null)
	{
		schemaObject.VCloudExtension = new SchemaBase.VCloudExtensionType[this.VCloudExtension.Length];
		for (int i = 0; i < this.VCloudExtension.Length; i++)
		{
			schemaObject.VCloudExtension[i] = (SchemaBase.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
		}
	}
	
	if (this.Link != null)
	{
		schemaObject.Link = new SchemaBase.LinkType[this.Link.Length];
		for (int i = 0; i < this.Link.Length; i++)
		{
			schemaObject.Link[i] = (SchemaBase.LinkType)this.Link[i].GetSchemaObject();
		}
	}
	
   schemaObject.Value = this.Value;
	return schemaObject;
}
/// <summary>
/// Refreshes from the server with a GET on GetHref(). Errors are converted through
/// ExceptionUtil.ConvertException, and the fields are repopulated only when the GET succeeds.
/// </summary>
public override void UpdateViewData()
{
    SchemaBase.MetadataValueType responseSchemaObject;
    try
    {
        responseSchemaObject = this.Client.RestClient.GetForObject<SchemaBase.MetadataValueType>(GetHref());
    }
    catch (Exception ex)
    {
        throw ExceptionUtil.ConvertException(ex, this.Client);
    }
    this.PopulateFromSchemaObject(responseSchemaObject, this.Client);
}
/// <summary>
/// Sends a DELETE to this value's Href and returns the server task without waiting for it to
/// finish.
/// </summary>
public Task Delete_Task()
{
	// Sets the Accept header from the converters that can produce a TaskType, so the reply can be
	// read back as a task.
	SpringSupport.AcceptHeaderRequestCallback requestCallback =
		new SpringSupport.AcceptHeaderRequestCallback(
			typeof(SchemaBase.TaskType),
			this.Client.RestClient.MessageConverters);
	// The extractor turns the response body into a TaskType with the same converter list.
	SpringSupport.MessageConverterResponseExtractor<SchemaBase.TaskType> responseExtractor =
		new SpringSupport.MessageConverterResponseExtractor<SchemaBase.TaskType>(
			this.Client.RestClient.MessageConverters);
	SchemaBase.TaskType responseSchemaObject;
	try
	{
		// The DELETE goes straight to Href, while UpdateViewData reads from GetHref().
		responseSchemaObject =
			this.Client.RestClient.Execute<SchemaBase.TaskType>(
				this.Href,
				SpringHttp.HttpMethod.DELETE,
				requestCallback,
				responseExtractor);
	}
	catch (Exception ex)
	{
		// Any exception from the request is replaced by the converted one, so no task is built
		// after a failure.
		throw ExceptionUtil.ConvertException(ex, this.Client);
	}

	// The returned task is bound to the same client, so a caller can wait on it or inspect it.
	return new Task(responseSchemaObject, this.Client);

}
/// <summary>
/// Blocks until the delete task returns from Wait. A failure of the request itself is thrown before
/// any waiting starts.
/// </summary>
public void Delete()
{
	Task job = this.Delete_Task();
	job.Wait();
}
/// <summary>
/// Serializes the current state and lets BeforeUpdateServerData adjust it. It then PUTs the object
/// to Href and returns the resulting task without waiting.
/// </summary>
public Task UpdateServerData_Task()
{
	SchemaBase.MetadataValueType schemaObject = (SchemaBase.MetadataValueType)this.GetSchemaObject();
	// Runs after GetSchemaObject and before the request callback takes the object, so any change
	// this hook makes goes into the request body.
	BeforeUpdateServerData(schemaObject);
	// The body is written as a MetadataValueType using the client's message converters.
	SpringSupport.HttpEntityRequestCallback requestCallback =
		new SpringSupport.HttpEntityRequestCallback(
			schemaObject,
			typeof(SchemaBase.MetadataValueType),
			this.Client.RestClient.MessageConverters);
    // The PUT reply is read as a TaskType, not as an updated metadata value. The local fields
    // therefore keep whatever the caller set until UpdateViewData is called.
    SpringSupport.MessageConverterResponseExtractor<SchemaBase.TaskType> responseExtractor =
		new SpringSupport.MessageConverterResponseExtractor<SchemaBase.TaskType>(
			this.Client.RestClient.MessageConverters);
    SchemaBase.TaskType responseSchemaObject;
	try
	{
		responseSchemaObject =
			this.Client.RestClient.Execute<SchemaBase.TaskType>(
				this.Href,
				SpringHttp.HttpMethod.PUT,
				requestCallback,
				responseExtractor);
	}
	catch (Exception ex)
	{
		throw ExceptionUtil.ConvertException(ex, this.Client);
	}
	
	return new Task(responseSchemaObject, this.Client);
}
/// <summary>
/// Returns only when the update task's Wait call returns. Request failures surface as the converted
/// exception before that.
/// </summary>
public void UpdateServerData()
{
	Task job = this.UpdateServerData_Task();
	job.Wait();
}
   }
   /// <summary>
   /// Parameters for a basic NAT one to one rule that serves as a one-to-one mapped address translation based on netmask.
   /// </summary>
   public class NatOneToOneBasicRule : VCloudExtensible
   {
       /// <summary>
       /// The mapping mode, external address and internal address are stored as raw strings. This
       /// class does not check their format or allowed values.
       /// </summary>
       private string _mappingMode;
       private string _externalIpAddress;
       private string _internalIpAddress;

internal NatOneToOneBasicRule(
   SchemaBase.NatOneToOneBasicRuleType schemaObject,
   CloudClient client)
   : base(schemaObject, client)
{
   PopulateFromSchemaObject(schemaObject, client);
}

/// <summary>
/// After the base call fills the extensible data, all three strings are overwritten, even with
/// null.
/// </summary>
internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
{
   base.PopulateFromSchemaObject(schemaObjectData, client);

   SchemaBase.NatOneToOneBasicRuleType data = (SchemaBase.NatOneToOneBasicRuleType)schemaObjectData;
   _mappingMode = data.MappingMode;
   _externalIpAddress = data.ExternalIpAddress;
   _internalIpAddress = data.InternalIpAddress;

   this.AfterUpdateFromServer();
}

/// <summary>
/// Default constructor for the object.
/// </summary>
public NatOneToOneBasicRule()
{
}


        /// <summary>
        /// Gets or sets the type of mapping to use.
        /// </summary>
        public string MappingMode
        {
            get
            {
                return this._mappingMode;
            }
            set
            {
                this._mappingMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the external (network address translated) IP address.
        /// </summary>
        public string ExternalIpAddress
        {
            get
            {
                return this._externalIpAddress;
            }
            set
            {
                this._externalIpAddress = value;
            }
        }

        /// <summary>
        /// Gets or sets the internal (internally user visible) IP Address.
        /// </summary>
        public string InternalIpAddress
        {
            get
            {
                return this._internalIpAddress;
            }
            set
            {
                this._internalIpAddress = value;
            }
        }

/// <summary>
/// Only extra attributes and extensions come from the base. This class is not a Resource, so no
/// href, type or links are written.
/// </summary>
internal override object GetSchemaObject()
{
   SchemaBase.NatOneToOneBasicRuleType schemaObject = new SchemaBase.NatOneToOneBasicRuleType
   {
      AnyAttr = this.AnyAttr
   };

	if (this.VCloudExtension != null)
	{
		schemaObject.VCloudExtension = new SchemaBase.VCloudExtensionType[this.VCloudExtension.Length];
		for (int i = 0; i < this.VCloudExtension.Length; i++)
		{
			schemaObject.VCloudExtension[i] = (SchemaBase.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
		}
	}
	
   // The rule's strings are assigned last, exactly as held, so a null address stays null in the
   // schema object.
   schemaObject.MappingMode = this.MappingMode;
   schemaObject.ExternalIpAddress = this.ExternalIpAddress;
   schemaObject.InternalIpAddress = this.InternalIpAddress;
	return schemaObject;
}
   }
}
