namespace EvteTo.VimAutomation.Cloud.Util10.Resources {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]

    internal class Strings {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("EvteTo.VimAutomation.Cloud.Util10.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Cloud_Util10_CommonUtil_WriteParseVerboseError_Message {
            get {
                return ResourceManager.GetString("Cloud_Util10_CommonUtil_WriteParseVerboseError_Message", resourceCulture);
            }
        }
        
        internal static string Cloud_Util10_SearchCloudWorker_NormalizeProperties_NonExistingProperty {
            get {
                return ResourceManager.GetString("Cloud_Util10_SearchCloudWorker_NormalizeProperties_NonExistingProperty", resourceCulture);
            }
        }
    }
}
