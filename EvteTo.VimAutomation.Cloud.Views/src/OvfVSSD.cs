/*
 * Turns an OVF virtual system settings view into a VSSD_Type. The Get constructor leaves all
 * reading of the schema object to CimVirtualSystemSettingData, and GetSchemaObject overrides the
 * base conversion so that the result is a VSSD_Type. Each CIM property that is set is converted by
 * its own GetSchemaObject and cast to the schema field's type. Null properties are skipped, so the
 * new VSSD_Type keeps its initial value for them. The open AnyAttr and Any members are assigned
 * without conversion.
 */
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// OVF specific extension of the Virtual System Setting Data (VSSD) View 
    /// class
    /// </summary>
    public class OvfVSSD: CimVirtualSystemSettingData
    {

        /// <summary>
        /// constructor with Schema object used for Get operations
        /// </summary>
        /// <param name="schemaObject">
        /// EvteTo.VimAutomation.Cloud.Schema.VSSD_Type
        /// </param>
        /// <param name="client">may not be null</param>
        internal OvfVSSD(VSSD_Type schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
        }

        /// <summary>
        /// constructor for new object creation
        /// </summary>
        public OvfVSSD() : base()
        {
        }



        /// <summary>
        /// Each cast below requires the property's GetSchemaObject to return exactly the named
        /// schema type. Otherwise an InvalidCastException is thrown at that step and no VSSD_Type
        /// is returned.
        /// </summary>
        internal override object GetSchemaObject()
        {
            // A new VSSD_Type is created on every call, so repeated calls give separate top-level
            // objects, though AnyAttr and Any are assigned to each as they are.
            VSSD_Type vssd_Type = new VSSD_Type();
        
            // ovfVirtualSystemSettingsData_Type attributes
            vssd_Type.AnyAttr = this.AnyAttr;
            
            // cimVirtualSystemSettingsData_Type attributes
            if (this.AutomaticRecoveryAction != null)
                vssd_Type.AutomaticRecoveryAction =
                    (AutomaticRecoveryAction)this.AutomaticRecoveryAction.GetSchemaObject();
            
            if (this.AutomaticShutdownAction != null)
                vssd_Type.AutomaticShutdownAction =
                    (AutomaticShutdownAction)this.AutomaticShutdownAction.GetSchemaObject();
            
            if (this.AutomaticStartupAction != null)
                vssd_Type.AutomaticStartupAction =
                    (AutomaticStartupAction)this.AutomaticStartupAction.GetSchemaObject();
            
            if (this.AutomaticStartupActionDelay != null)
                vssd_Type.AutomaticStartupActionDelay =
                    (cimDateTime)this.AutomaticStartupActionDelay.GetSchemaObject();
            
            if (this.AutomaticStartupActionSequenceNumber != null)
                vssd_Type.AutomaticStartupActionSequenceNumber =
                    (cimUnsignedShort)this.AutomaticStartupActionSequenceNumber.GetSchemaObject();
            
            // Caption and ChangeableType use the schema's Caption1 and ChangeableType1 types, so
            // their views must produce those types rather than the cimString used by most fields
            // here.
            if (this.Caption != null)
                vssd_Type.Caption = (Caption1)this.Caption.GetSchemaObject();
            
            if (this.ChangeableType != null)
                vssd_Type.ChangeableType =
                    (ChangeableType1)this.ChangeableType.GetSchemaObject();
            
            if (this.ConfigurationDataRoot != null)
                vssd_Type.ConfigurationDataRoot =
                    (cimString)this.ConfigurationDataRoot.GetSchemaObject();
            
            if (this.ConfigurationFile != null)
                vssd_Type.ConfigurationFile =
                    (cimString)this.ConfigurationFile.GetSchemaObject();
            
            if (this.ConfigurationID != null)
                vssd_Type.ConfigurationID =
                    (cimString)this.ConfigurationID.GetSchemaObject();
            
            if (this.ConfigurationName != null)
                vssd_Type.ConfigurationName =
                    (cimString)this.ConfigurationName.GetSchemaObject();
            
            if (this.CreationTime != null)
                vssd_Type.CreationTime =
                    (cimDateTime)this.CreationTime.GetSchemaObject();
            
            if (this.Description != null)
                vssd_Type.Description =
                    (cimString)this.Description.GetSchemaObject();
            
            if (this.ElementName != null)
                vssd_Type.ElementName = (cimString)this.ElementName.GetSchemaObject();
            
            if (this.Generation != null)
                vssd_Type.Generation = (cimUnsignedLong)this.Generation.GetSchemaObject();
            
            if (this.InstanceID != null)
                vssd_Type.InstanceID = (cimString)this.InstanceID.GetSchemaObject();
            
            if (this.LogDataRoot != null)
                vssd_Type.LogDataRoot = (cimString)this.LogDataRoot.GetSchemaObject();
            
            // Notes is the only array property. The result keeps the same length and order, so two
            // notes give a two-element cimString array. Every entry must be non-null, as
            // GetSchemaObject is called on each one without a check. A null Notes skips this field
            // entirely, while an empty one produces an empty array.
            if (this.Notes != null)
            {
                vssd_Type.Notes = new cimString[this.Notes.Length];
                
                for (int i = 0; i < this.Notes.Length; i++)
                    vssd_Type.Notes[i] = (cimString)this.Notes[i].GetSchemaObject();
            }
            
            if (this.RecoveryFile != null)
                vssd_Type.RecoveryFile = (cimString)this.RecoveryFile.GetSchemaObject();
            
            if (this.SnapshotDataRoot != null)
                vssd_Type.SnapshotDataRoot = (cimString)this.SnapshotDataRoot.GetSchemaObject();
            
            if (this.SuspendDataRoot != null)
                vssd_Type.SuspendDataRoot = (cimString)this.SuspendDataRoot.GetSchemaObject();
            
            if (this.SwapFileDataRoot != null)
                vssd_Type.SwapFileDataRoot = (cimString)this.SwapFileDataRoot.GetSchemaObject();
            
            if (this.VirtualSystemIdentifier != null)
                vssd_Type.VirtualSystemIdentifier =
                    (cimString)this.VirtualSystemIdentifier.GetSchemaObject();
            
            if (this.VirtualSystemType != null)
                vssd_Type.VirtualSystemType =
                    (cimString)this.VirtualSystemType.GetSchemaObject();
            
            // Like AnyAttr above, this is assigned without conversion, so whatever it holds goes
            // into the schema object as is.
            vssd_Type.Any = this.Any;
            
            return vssd_Type;
        }
    }
}
