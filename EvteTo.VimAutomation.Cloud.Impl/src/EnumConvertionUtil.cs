/*
 * Translates raw values from the cloud API (integer codes and strings) to the module's enums, and
 * some of them back again. The enums covered are provider VDC status, port group scope, vApp
 * status, VDC allocation model and status, hardware version, network type, task state, access
 * level, IP allocation mode, and start and stop actions. Each method is stateless and stands
 * alone, and several come in pairs: one reads API values and the other writes them back. Unmatched
 * input usually yields a fallback such as Unknown, Unrecognized, Processing, null or an empty
 * string. A few conversions throw on null or unmapped values instead.
 */
using System;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   internal static class EnumConvertionUtil
   {
      internal static ProviderVdcStatus ConvertIntToCloudCloudProviderVdcStatus(int? status)
      {
         // The result starts at Unknown, so null and any code outside -1 to 3 give Unknown. Code 2
         // also maps to Unknown explicitly.
         var providerVdcStatus = ProviderVdcStatus.Unknown;
         if(status != null)
         {
            switch(status.Value)
            {
               case 1:
                  providerVdcStatus = ProviderVdcStatus.Ready;
                  break;
               case 0:
                  providerVdcStatus = ProviderVdcStatus.NotReady;
                  break;
               case -1:
                  providerVdcStatus = ProviderVdcStatus.FailedCreation;
                  break;
               case 2:
                  providerVdcStatus = ProviderVdcStatus.Unknown;
                  break;
               case 3:
                  providerVdcStatus = ProviderVdcStatus.Unrecognized;
                  break;
            }
         }

         return providerVdcStatus;
      }

      /// <summary>
      /// Codes 1 to 3 select a scope; -1 and every other value, such as 0 or 4, give Unrecognized.
      /// </summary>
      internal static CIPortGroupScopeType ConvertIntToCloudPortGroupScopeType(int value)
      {
         switch (value)
         {
            case 1:
               return CIPortGroupScopeType.ProviderVdc;
            case 2:
               return CIPortGroupScopeType.OrganizationVdc;
            case 3:
               return CIPortGroupScopeType.VSphere;
            case -1:
               return CIPortGroupScopeType.Unrecognized;
            default:
               return CIPortGroupScopeType.Unrecognized;
         }
      }

      /// <summary>
      /// Strips underscores and parses the rest as a CIVAppStatus name, ignoring case, so
      /// POWERED_ON becomes POWEREDON and matches PoweredOn. status must not be null, because
      /// Replace runs before the try.
      /// </summary>
      internal static CIVAppStatus ConvertCloudVAppStatus(string status)
      {            
        // CloudVAppStatus is a values from QueryService
        // it doesn't contain man of the items from CIVAppStatus because we don't need them
        status = status.Replace("_", "");
        try
        {
            // Enum.Parse also accepts a string of digits and returns that numeric value, even when
            // no member has it.
            return (CIVAppStatus)Enum.Parse(typeof(CIVAppStatus), status, true);
        }
        catch
        {
            // Any parse failure, such as an empty or unknown name, falls back to Processing.
            return CIVAppStatus.Processing;
        }
      }

      /// <summary>
      /// Writes the upper-case, underscore-separated form. Processing is written as UNKNOWN and
      /// Inconsistent as INCONSISTENT_STATE.
      /// </summary>
      internal static string ConvertCloudVAppStatusToQueryServiceFormat(CIVAppStatus status)
      {
         switch (status)
         {
           case CIVAppStatus.FailedCreation:
             return "FAILED_CREATION";
           case CIVAppStatus.Unresolved:
             return "UNRESOLVED";
           case CIVAppStatus.Resolved:
             return "RESOLVED";
           case CIVAppStatus.Deployed:
             return "DEPLOYED";
           case CIVAppStatus.Suspended:
             return "SUSPENDED";
           case CIVAppStatus.PoweredOn:
             return "POWERED_ON";
           case CIVAppStatus.WaitingForInput:
             return "WAITING_FOR_INPUT";
           case CIVAppStatus.Processing:
             return "UNKNOWN";
           case CIVAppStatus.Unrecognized:
             return "UNRECOGNIZED";
           case CIVAppStatus.PoweredOff:
             return "POWERED_OFF";
           case CIVAppStatus.Inconsistent:
             return "INCONSISTENT_STATE";
           case CIVAppStatus.Mixed:
             return "MIXED";
           case CIVAppStatus.DescriptorPending:
             return "DESCRIPTOR_PENDING";
           case CIVAppStatus.CopyingContents:
             return "COPYING_CONTENTS";
           case CIVAppStatus.DiskContentsPending:
             return "DISK_CONTENTS_PENDING";
           case CIVAppStatus.Quarantined:
             return "QUARANTINED";
           case CIVAppStatus.QuarantineExpired:
             return "QUARANTINE_EXPIRED";
           case CIVAppStatus.Rejected:
             return "REJECTED";
           case CIVAppStatus.TransferTimeout:
             return "TRANSFER_TIMEOUT";
           // Any value not listed, including an integer cast to CIVAppStatus, throws rather than
           // returning a default.
           default:
             throw new ArgumentOutOfRangeException("status");
         }
      }

      /// <summary>
      /// Matching is exact and case-sensitive, so allocationpool or null gives Unrecognized.
      /// ConvertToApiString maps the three known models back to the same strings.
      /// </summary>
      internal static OrgVdcAllocationModel ConvertToCloudOrganizationVdcAllocationModel(string allocationModel)
      {
         switch (allocationModel)
         {
            case "AllocationPool":
               return OrgVdcAllocationModel.AllocationPool;
            case "AllocationVApp":
               return OrgVdcAllocationModel.AllocationVApp;
            case "ReservationPool":
               return OrgVdcAllocationModel.ReservationPool;
            default:
               return OrgVdcAllocationModel.Unrecognized;
         }
      }

      internal static string ConvertToApiString(OrgVdcAllocationModel allocationModel)
      {
         switch (allocationModel)
         {
            case OrgVdcAllocationModel.AllocationPool:
               return "AllocationPool";
            case OrgVdcAllocationModel.AllocationVApp:
               return "AllocationVApp";
            case OrgVdcAllocationModel.ReservationPool:
               return "ReservationPool";
            // Unrecognized and any other value have no API string, so callers receive null.
            default:
               return null;
         }
      }

      internal static OrgVdcStatus ConvertToCloudOrganizationVdcStatus(string status)
      {            
         // Case-sensitive. ERROR is folded into FailedCreation, while null and lower-case values
         // give Unrecognized.
         switch (status)
         {
            case "NOT_READY":
               return OrgVdcStatus.NotReady;
            case "FAILED_CREATION":
            case "ERROR":
               return OrgVdcStatus.FailedCreation;
            case "READY":
               return OrgVdcStatus.Ready;
            default:
               return OrgVdcStatus.Unrecognized;
         }
      }

      /// <summary>
      /// Only the four listed hardware versions are known. Null and any other value give
      /// Unknown.
      /// </summary>
      internal static VMVersion ConvertToVMVersion(string vmVersionString)
      {
         var vmVersion = VMVersion.Unknown;

         // Exact, case-sensitive match, so VMX-07 or vmx-10 yields Unknown; a null string is
         // allowed in a C# switch and simply matches no case.
         switch (vmVersionString)
         {
            case "vmx-04":
               vmVersion = VMVersion.v4;
               break;
            case "vmx-07":
               vmVersion = VMVersion.v7;
               break;
            case "vmx-08":
               vmVersion = VMVersion.v8;
               break;
            case "vmx-09":
               vmVersion = VMVersion.v9;
               break;
         }

         return vmVersion;
      }

      /// <summary>
      /// Converts Cloud API Organization Network type to PS-specific enumeration.
      /// </summary>
      /// <param name="linkType">Cloud Api constant that defines if the network is 
      /// organization or Provider Vdc</param>
      /// <param name="isLinked">If the network isn't part of external network pool.</param>
      /// <returns>Converted value.</returns>
      internal static OrgNetworkType GetOrganizationNetworkType(int linkType, bool isLinked)
      {
         // Isolated is the fallback: linkType 0 with isLinked false, or any linkType other than 0
         // and 1, stays Isolated. For example, (0, true) gives Routed, (1, true) gives Direct and
         // (1, false) gives External.
         var networkType = OrgNetworkType.Isolated;

         if (linkType == 0 && isLinked)
         {
            networkType = OrgNetworkType.Routed;
         }
         else if (linkType == 1 && isLinked)
         {
            networkType = OrgNetworkType.Direct;
         }
         else if (linkType == 1 && !isLinked)
         {
            networkType = OrgNetworkType.External;
         }

         return networkType;
      }

      public static TaskState ConvertToTaskStatus(string status)
      {
         TaskState taskState = TaskState.Unknown;
         // Trimming and lower-casing make the match tolerant, so " Queued " gives PreRunning. A
         // null status throws here, and unlisted words stay Unknown.
         switch (status.Trim().ToLower())
         {
            // queued and prerunning both collapse into PreRunning; canceled, aborted and error all
            // collapse into Error.
            case "queued":
            case "prerunning":
                taskState = TaskState.PreRunning;
               break;
            case "running":
               taskState = TaskState.Running;
               break;
            case "success":
               taskState = TaskState.Success;
               break;
            case "canceled":
            case "aborted":
            case "error":
               taskState = TaskState.Error;
               break;
         }
         return taskState;
      }

      /// <summary>
      /// Converts a raw vm version from its numeric form to Enum
      /// </summary>
      /// <param name="vmVersion">Raw vm version, expressed as an int</param>
      /// <returns>VM version enum</returns>
      internal static VMVersion ConvertVMVersionFromQueryResult(int? vmVersion)
      {
         var version = VMVersion.Unknown;
         if (vmVersion.HasValue)
         {
            // The number becomes a member name: 7 becomes v7 and parses to VMVersion.v7 regardless
            // of case.
            var formattedVersionString = "v" + vmVersion.Value;
            try
            {
               // A name with no matching member, such as v-1 from -1, makes Enum.Parse throw
               // ArgumentException; the empty catch leaves Unknown in place.
               version = (VMVersion)
                         Enum.Parse(typeof(VMVersion),
                            formattedVersionString, true);
            }
            catch (ArgumentException)
            {
            }
         }
         return version;
      }
    
   
      /// <summary>
      /// Same mapping as ConvertToVMVersion. The explicit null check only makes the Unknown
      /// result plain to see.
      /// </summary>
      internal static VMVersion ConvertVMVersionFromView(string systemType)
      {
         var version = VMVersion.Unknown;
         if(systemType != null)
         {
            switch(systemType)
            {
               case "vmx-04":
                  version = VMVersion.v4;
                  break;
               case "vmx-07":
                  version = VMVersion.v7;
                  break;
               case "vmx-08":
                  version = VMVersion.v8;
                  break;
               case "vmx-09":
                  version = VMVersion.v9;
                  break;
               default:
                  version = VMVersion.Unknown;
                  break;

            }
         }
         return version;
      }


      /// <summary>
      ///    Checks whether the VAppStatus is an aggregated status
      /// </summary>
      /// <param name="civAppStatus"> CloudVapp status</param>
      /// <returns>Is this a known CloudVapp status - meets the interface.</returns>
      internal static bool IsAggregatedStatus(CIVAppStatus civAppStatus)
      {
         // True only for the six listed states; every other status, including Processing and
         // FailedCreation, returns false.
         bool retVal = false;

         switch(civAppStatus)
         {
            case CIVAppStatus.PoweredOn:
            case CIVAppStatus.PoweredOff:
            case CIVAppStatus.Mixed:
            case CIVAppStatus.Suspended:
            case CIVAppStatus.Resolved:
            case CIVAppStatus.Deployed:
               retVal = true;
            break;
         }

         return retVal;
      }

      internal static AccessLevel ConvertToAccessLevel(string accessLevel)
      {
         var retVal = AccessLevel.Unknown;

         // ToLowerInvariant makes the match case-insensitive, so ReadOnly from the API gives Read.
         // A null accessLevel throws, and other strings stay Unknown.
         switch (accessLevel.ToLowerInvariant())
         {
            case "readonly":
               retVal = AccessLevel.Read;
               break;
            case "change":
               retVal = AccessLevel.Change;
               break;
            case "fullcontrol":
               retVal = AccessLevel.FullControl;
               break;
         }

         return retVal;
      }

      internal static string ConvertToApiAccessLevel(AccessLevel accessLevel)
      {
         // Levels other than the three known ones are written as the literal string Unknown, not
         // null.
         var retVal = "Unknown";

         switch (accessLevel)
         {
            case AccessLevel.Read:
               retVal = "ReadOnly";
               break;
            case AccessLevel.Change:
               retVal = "Change";
               break;
            case AccessLevel.FullControl:
               retVal = "FullControl";
               break;
         }

         return retVal;
      }

      public static IPAddressAllocationMode? ConvertToIpAllocationMode(string ipAddressingMode)
      {
         // Null input stays null. A non-null string that matches no member makes Enum.Parse throw,
         // and the catch turns that into Unrecognized; letter case is ignored.
         IPAddressAllocationMode? ipAllocationMode = null;
         if (ipAddressingMode != null)
         {
            try
            {
               // Enum.Parse returns a boxed enum, and the as cast unboxes it into the nullable
               // type.
               ipAllocationMode = Enum.Parse(typeof(IPAddressAllocationMode), ipAddressingMode, true) as IPAddressAllocationMode?;
            }
            catch (Exception)
            {
               ipAllocationMode = IPAddressAllocationMode.Unrecognized;
            }
         }

         return ipAllocationMode;
      }

      public static CIVMStartAction ConvertToVAppStartAction(string startAction)
      {
         // Case-sensitive: only the exact string none gives None, while null, PowerOn and any
         // other text fall to PowerOn.
         switch(startAction)
         {
            case "none":
               return CIVMStartAction.None;
            case "powerOn":
            default:
               return CIVMStartAction.PowerOn;
         }
      }

      public static CIVMStopAction ConvertToVAppStopAction(string stopAction)
      {
         // Only the exact string guestShutdown selects GuestShutdown; null and any other string
         // give PowerOff.
         switch (stopAction)
         {
            case "guestShutdown":
               return CIVMStopAction.GuestShutdown;
            case "powerOff":
            default:
               return CIVMStopAction.PowerOff;
         }
      }

      public static string ConvertAPIValueFromVAppStopAction(CIVMStopAction stopAction)
      {
         // Values outside the two known members come back as an empty string.
         var ret = string.Empty;

         switch (stopAction)
         {
            case CIVMStopAction.PowerOff:
               ret = "powerOff";
               break;
            case CIVMStopAction.GuestShutdown:
               ret = "guestShutdown";
               break;
         }

         return ret;
      }

      public static string ConvertAPIValueFromVAppStartAction(CIVMStartAction startAction)
      {
         // Values outside the two known members come back as an empty string.
         var ret = string.Empty;

         switch (startAction)
         {
            case CIVMStartAction.None:
               ret = "none";
               break;
            case CIVMStartAction.PowerOn:
               ret = "powerOn";
               break;
         }

         return ret;
      }

      /// <summary>
      /// Maps Status from int to CIVAppStatus
      /// </summary>
      /// <param name="status">status in int</param>
      /// <returns>CIVAppStatus</returns>
      public static CIVAppStatus ConvertToCIVAppStatus(int status)
      {
         // Processing is the starting value, so codes outside -1 to 15 return Processing, the same
         // as code 6.
         var result = CIVAppStatus.Processing;
         switch(status)
         {
            case -1: result = CIVAppStatus.FailedCreation; break;
            case 0: result = CIVAppStatus.Unresolved; break;
            case 1: result = CIVAppStatus.Resolved; break;
            case 2: result = CIVAppStatus.Deployed; break;
            case 3: result = CIVAppStatus.Suspended; break;
            case 4: result = CIVAppStatus.PoweredOn; break;
            case 5: result = CIVAppStatus.WaitingForInput; break;
            case 6: result = CIVAppStatus.Processing; break;
            case 7: result = CIVAppStatus.Unrecognized; break;
            case 8: result = CIVAppStatus.PoweredOff; break;
            case 9: result = CIVAppStatus.Inconsistent; break;
            case 10: result = CIVAppStatus.Mixed; break;
            case 11: result = CIVAppStatus.DescriptorPending; break;
            case 12: result = CIVAppStatus.CopyingContents; break;
            case 13: result = CIVAppStatus.DiskContentsPending; break;
            case 14: result = CIVAppStatus.Quarantined; break;
            case 15: result = CIVAppStatus.QuarantineExpired; break;
         }
         return result;
      }

   }
}
