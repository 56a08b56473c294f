/*
 * Keeps a guest customization section as an editable object and moves it between the server's
 * schema type and this view. PopulateFromSchemaObject copies a schema object into private fields.
 * GetSchemaObject builds a new schema object from the public properties. UpdateViewData fetches
 * the section with GET and fills the fields again, while UpdateServerData_Task sends
 * GetSchemaObject's result with PUT and returns the server's task. Nullable boolean fields stand
 * for optional elements: null means absent, and this is matched to the schema's Specified flags in
 * both directions, with both requests addressed through GetHref.
 */
using System;
using System.Xml;

using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Inherits Required, AnyAttr and Info from OvfEnvelopeSection, which GetSchemaObject copies
    /// along with this class's own fields, and implements IOriginalHref so a self link can address
    /// the section when Href is null.
    /// </summary>
    public class GuestCustomizationSection : OvfEnvelopeSection, IOriginalHref
    {
        /// <summary>
        /// Attribute, required
        /// Contains the URL to this GuestCustomizationSection
        /// </summary>
        private string _href;
        /// <summary>
        /// Attribute, required
        /// Contains the media type of this GuestCustomizationSection (application/vnd.evteto.vcloud.guestCustomizationSection+xml)
        /// </summary>
        private string _type;
        /// <summary>
        /// Optional
        /// Determines whether this guest is customizable. The default value is inherited from the OS section
        /// </summary>
        private System.Nullable<bool> _enabled;
        /// <summary>
        /// Stays null until a schema object arrives with ChangeSidSpecified set; the other nullable
        /// flags below follow the same pattern.
        /// </summary>
        private System.Nullable<bool> _changeSid;
        /// <summary>
        /// Vm ID for the server we want to customize.  In Cloud API terminology, this would be called the vApp Guest Object ID.
        /// eg: 5f1555f4-48d1-4903-861b-0eae466f9f5c
        /// </summary>
        private string _virtualMachineId;
        private System.Nullable<bool> _joinDomainEnabled;
        private System.Nullable<bool> _useOrgSettings;
        private string _domainName;
        private string _domainUserName;
        private string _domainUserPassword;
        private System.Nullable<bool> _adminPasswordEnabled;
        private System.Nullable<bool> _adminPasswordAuto;
        private string _adminPassword;
        private System.Nullable<bool> _resetPasswordRequired;
        /// <summary>
        /// Set only through the explicit IOriginalHref property; GetHref reads it when _href is
        /// null, and it is neither read from nor written to the schema object.
        /// </summary>
        internal protected string _originalHref;
        private string _customizationScript;
        private string _computerName;
        /// <summary>
        /// Filled only when the schema object carries links; otherwise it stays null on a new
        /// object or keeps its earlier value on a refresh.
        /// </summary>
        private LinkCollection _link;
        /// <summary>
        /// Holds extra child elements that GetSchemaObject passes back as the same array.
        /// </summary>
        private XmlElement[] _any;
        /// <summary>
        /// Assigned only by the internal constructor, after PopulateFromSchemaObject has run; the
        /// other constructors leave it null, and the methods here use the Client property instead.
        /// </summary>
        protected CloudClient _client;
        /// <summary>
        /// Builds the view from a schema object already received: the base constructor handles the
        /// shared section data, then PopulateFromSchemaObject fills the derived fields from the
        /// full type.
        /// </summary>
        internal GuestCustomizationSection(GuestCustomizationSectionType schemaObject, CloudClient client)
            : base((Section_Type)schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
            _client = client;
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
          
            // The base fields are filled first. The cast below throws InvalidCastException if the
            // object is not a GuestCustomizationSectionType.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            GuestCustomizationSectionType schemaObject = (GuestCustomizationSectionType)schemaObjectData;
   
            _href = schemaObject.href ;
            _type = schemaObject.type ;
            // A nullable flag is copied only when its Specified flag is true. Otherwise the field
            // keeps what it held, which is null on a new object, so a refresh that lacks the
            // element leaves the earlier value in place.
            if(schemaObject.EnabledSpecified)
            {
            _enabled = schemaObject.Enabled ;
            }
            if(schemaObject.ChangeSidSpecified)
            {
            _changeSid = schemaObject.ChangeSid ;
            }
            // Plain strings are copied as they are, null included, with no presence check.
            _virtualMachineId = schemaObject.VirtualMachineId ;
            if(schemaObject.JoinDomainEnabledSpecified)
            {
            _joinDomainEnabled = schemaObject.JoinDomainEnabled ;
            }
            if(schemaObject.UseOrgSettingsSpecified)
            {
            _useOrgSettings = schemaObject.UseOrgSettings ;
            }
            _domainName = schemaObject.DomainName ;
            _domainUserName = schemaObject.DomainUserName ;
            _domainUserPassword = schemaObject.DomainUserPassword ;
            if(schemaObject.AdminPasswordEnabledSpecified)
            {
            _adminPasswordEnabled = schemaObject.AdminPasswordEnabled ;
            }
            if(schemaObject.AdminPasswordAutoSpecified)
            {
            _adminPasswordAuto = schemaObject.AdminPasswordAuto ;
            }
            _adminPassword = schemaObject.AdminPassword ;
            if(schemaObject.ResetPasswordRequiredSpecified)
            {
            _resetPasswordRequired = schemaObject.ResetPasswordRequired ;
            }
            _customizationScript = schemaObject.CustomizationScript ;
            _computerName = schemaObject.ComputerName ;
            if (schemaObject.Link != null)
            {
                // A new array sized to the schema's link count is filled in order, each LinkType
                // converted on its own; 3 schema links fill indexes 0 to 2.
                _link = (LinkCollection)new Link[schemaObject.Link.Length];
                for (int i = 0; i < schemaObject.Link.Length; i++)
                {
                    _link[i] = SchemaConvertable.ConvertFromSchemaObject<Link>(schemaObject.Link[i], client);
                }
            }

            // The array reference is taken as it is, so this view and the schema object share the
            // same array.
            _any = schemaObject.Any ;
            
          
            // Called last, once every field above holds the new values.
            AfterUpdateFromServer();
        }
                 /// <summary>
        /// required All implementations of this base class must provide this constructor
        /// </summary>
        /// <param name="href">required</param>
        /// <param name="client">required</param>
        public GuestCustomizationSection(string href, CloudClient client)
            : base(href, client)
        {
        }
        /// <summary>
        /// Leaves every field at its default, so all nullable flags are null and GetSchemaObject
        /// marks each one as not specified.
        /// </summary>
        public GuestCustomizationSection()
        {
        }
        /// <summary>
        /// required
        /// </summary>
        public string Href
        {
            get
            {
                return _href;
            }
            set
            {
                _href = value;
            }
        }
        /// <summary>
        /// required
        /// </summary>
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public Nullable<bool> Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public Nullable<bool> ChangeSid
        {
            get
            {
                return _changeSid;
            }
            set
            {
                _changeSid = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public string VirtualMachineId
        {
            get
            {
                return _virtualMachineId;
            }
            set
            {
                _virtualMachineId = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public Nullable<bool> JoinDomainEnabled
        {
            get
            {
                return _joinDomainEnabled;
            }
            set
            {
                _joinDomainEnabled = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public Nullable<bool> UseOrgSettings
        {
            get
            {
                return _useOrgSettings;
            }
            set
            {
                _useOrgSettings = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public string DomainName
        {
            get
            {
                return _domainName;
            }
            set
            {
                _domainName = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public string DomainUserName
        {
            get
            {
                return _domainUserName;
            }
            set
            {
                _domainUserName = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public string DomainUserPassword
        {
            get
            {
                return _domainUserPassword;
            }
            set
            {
                _domainUserPassword = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public Nullable<bool> AdminPasswordEnabled
        {
            get
            {
                return _adminPasswordEnabled;
            }
            set
            {
                _adminPasswordEnabled = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public Nullable<bool> AdminPasswordAuto
        {
            get
            {
                return _adminPasswordAuto;
            }
            set
            {
                _adminPasswordAuto = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public string AdminPassword
        {
            get
            {
                return _adminPassword;
            }
            set
            {
                _adminPassword = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public Nullable<bool> ResetPasswordRequired
        {
            get
            {
                return _resetPasswordRequired;
            }
            set
            {
                _resetPasswordRequired = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public string CustomizationScript
        {
            get
            {
                return _customizationScript;
            }
            set
            {
                _customizationScript = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public string ComputerName
        {
            get
            {
                return _computerName;
            }
            set
            {
                _computerName = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public LinkCollection Link
        {
            get
            {
                return _link;
            }
            set
            {
                _link = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public XmlElement[] Any
        {
            get
            {
                return _any;
            }
            set
            {
                _any = value;
            }
        }
        /// <summary>
        /// Classes implementing the IOriginalHref interface expose a property for setting the
        /// OrignalHref (aka self link) of an object. This is required for updates since they
        /// need to be POSTed to the orignial URI.
        /// </summary>
        string IOriginalHref.OriginalHref
        {
            get
            {
                return (_originalHref);
            }
            set
            {
                _originalHref = value;
            }
        }
    
        /// <summary>
        /// Builds a new GuestCustomizationSectionType from the public properties, so values that
        /// callers set since the last refresh are included; _originalHref is not part of it.
        /// </summary>
        internal  override object  GetSchemaObject()
        {

            GuestCustomizationSectionType schemaObject = new GuestCustomizationSectionType();

            schemaObject.type =  Type;
            schemaObject.required =  Required;
            schemaObject.href =  Href;
            schemaObject.AnyAttr =  (System.Xml.XmlAttribute[])AnyAttr;
            // Info is converted only when set; otherwise the schema's Info stays null.
            if (Info != null) schemaObject.Info =  (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)Info.GetSchemaObject();
            // Each nullable property maps to a value plus a Specified flag, so unset and false
            // stay distinct: Enabled null gives EnabledSpecified false, while Enabled false gives
            // Enabled false with EnabledSpecified true.
            if (Enabled != null){
            schemaObject.Enabled =  Enabled.Value;
            schemaObject.EnabledSpecified = true;
        }
            else
            {
                schemaObject.EnabledSpecified = false;
            }
            if (ChangeSid != null){
            schemaObject.ChangeSid =  ChangeSid.Value;
            schemaObject.ChangeSidSpecified = true;
        }
            else
            {
                schemaObject.ChangeSidSpecified = false;
            }
            schemaObject.VirtualMachineId =  VirtualMachineId;
            if (JoinDomainEnabled != null){
            schemaObject.JoinDomainEnabled =  JoinDomainEnabled.Value;
            schemaObject.JoinDomainEnabledSpecified = true;
        }
            else
            {
                schemaObject.JoinDomainEnabledSpecified = false;
            }
            if (UseOrgSettings != null){
            schemaObject.UseOrgSettings =  UseOrgSettings.Value;
            schemaObject.UseOrgSettingsSpecified = true;
        }
            else
            {
                schemaObject.UseOrgSettingsSpecified = false;
            }
            schemaObject.DomainName =  DomainName;
            schemaObject.DomainUserName =  DomainUserName;
            schemaObject.DomainUserPassword =  DomainUserPassword;
            if (AdminPasswordEnabled != null){
            schemaObject.AdminPasswordEnabled =  AdminPasswordEnabled.Value;
            schemaObject.AdminPasswordEnabledSpecified = true;
        }
            else
            {
                schemaObject.AdminPasswordEnabledSpecified = false;
            }
            if (AdminPasswordAuto != null){
            schemaObject.AdminPasswordAuto =  AdminPasswordAuto.Value;
            schemaObject.AdminPasswordAutoSpecified = true;
        }
            else
            {
                schemaObject.AdminPasswordAutoSpecified = false;
            }
            schemaObject.AdminPassword =  AdminPassword;
            if (ResetPasswordRequired != null){
            schemaObject.ResetPasswordRequired =  ResetPasswordRequired.Value;
            schemaObject.ResetPasswordRequiredSpecified = true;
        }
            else
            {
                schemaObject.ResetPasswordRequiredSpecified = false;
            }
            schemaObject.CustomizationScript =  CustomizationScript;
            schemaObject.ComputerName =  ComputerName;


            // Links are converted back one by one only when present; with Link null the schema's
            // Link array stays unset.
            if (this.Link != null)
            {
                schemaObject.Link = new LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
                }
            }

            // The same array reference that this view holds.
            schemaObject.Any =  Any;
                        return schemaObject;
            
        } 
         /// <summary>
         /// Reads the section with GET from GetHref and fills this object again. A failed request
         /// is rethrown as the exception that ExceptionUtil.ConvertException returns, and the
         /// fields keep their old values because PopulateFromSchemaObject is not reached.
         /// </summary>
         public override void UpdateViewData()
        {
            GuestCustomizationSectionType schemaObject;
            try
            {
                    schemaObject = Client.RestClient.GetForObject<GuestCustomizationSectionType>(this.GetHref()); 
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client); ;
            }
            PopulateFromSchemaObject(schemaObject, Client);
        }
        /// <summary>
        /// Returns Href, and falls back to the original href only when Href is null; an empty Href
        /// is still returned as it is.
        /// </summary>
        protected internal string GetHref()
        {
            return Href ?? ((IOriginalHref)this).OriginalHref;
        }
        /// Update the GuestCustomizationSection on the server (async)

        public Task UpdateServerData_Task()
        {

            // The schema object is built before the hook runs, and BeforeUpdateServerData receives
            // the same object that the request callback later serializes as the body.
            GuestCustomizationSectionType schemaObject = (GuestCustomizationSectionType)GetSchemaObject();
            this.BeforeUpdateServerData(schemaObject);
            // The body is written with the REST client's own message converters, declared as
            // GuestCustomizationSectionType.
            Spring.Rest.Client.Support.HttpEntityRequestCallback requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObject, typeof(GuestCustomizationSectionType), Client.RestClient.MessageConverters);

            // The reply is read with the same converters as a TaskType.
            Spring.Rest.Client.Support.MessageConverterResponseExtractor<TaskType> responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<TaskType>(Client.RestClient.MessageConverters);
            TaskType task;
            try
            {
                // Sent with PUT to GetHref, so the original href is used when Href is null.
                task = Client.RestClient.Execute<TaskType>(this.GetHref(), Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
            }
            catch (Exception ex)
            {
                 // The failure is rethrown in the form that ExceptionUtil.ConvertException gives
                 // it.
                 throw ExceptionUtil.ConvertException(ex, Client);
            }

            // Only the server's task is wrapped here; this section's fields are not refreshed, and
            // UpdateViewData reloads them.
            Task retObj = new Task(task, this.Client);

            return retObj;
        }


        /// Update the GuestCustomizationSection on the server (synchronous)

        public void UpdateServerData()
        {
            // Blocks until the server task finishes by waiting on the Task from
            // UpdateServerData_Task; this object's fields are not refreshed afterwards.
            EvteTo.VimAutomation.Cloud.Views.Task task = this.UpdateServerData_Task();
            task.Wait();
        }
    
    }    
}
