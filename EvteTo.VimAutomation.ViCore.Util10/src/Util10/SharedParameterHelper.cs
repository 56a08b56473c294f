/*
 * Guard and helper routines that cmdlet code calls before it acts. Each TryValidate, Assert or
 * Verify method returns quietly when its input passes; otherwise it throws a VimException, mostly
 * built by the private InvalidArgument helper. A few helpers instead return a mapped value, a
 * filtered list or a default name. NameOf turns any object into the text used in messages and in
 * the adapter duplicate check. The only shared state is a per-thread VMFS version: the VMFS check
 * stores it on success, and the next block size check on that thread reads it and clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Host;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security;
using System.Text.RegularExpressions;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using Inventory = EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using Vim = EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// Checks of cmdlet and service parameters shared by the ViCore code; a failed check throws an
   /// invalid-argument (or invalid-state) error.
   /// </summary>
   public static class SharedParameterHelper
   {
      /// <summary>
      /// The longest name the server takes for an inventory item.
      /// </summary>
      public const int MaxInventoryItemNameLength = 80;

      /// <summary>
      /// Anchored at both ends: exactly six two-digit hex pairs joined by colons, in either letter
      /// case. For example "00:50:56:aa:bb:cc" matches, while dashes as separators, or five or
      /// seven pairs, do not.
      /// </summary>
      private static readonly Regex MacAddressRegex = new Regex("^[0-9A-Fa-f]{2}(:[0-9A-Fa-f]{2}){5}$");

      #region Values and units

      /// <summary>
      /// Fails when the same quantity was given both in the first and the second unit.
      /// </summary>
      public static void TryValidateUnits(bool firstSpecified, string firstParameter, bool secondSpecified, string secondParameter)
      {
         // Neither or just one of the two passes; only both given fails. The error's target is the
         // first parameter name, not a value.
         if (firstSpecified && secondSpecified)
         {
            throw InvalidArgument("Common_SharedParameterHelper_TryValidateUnits_BothSpecified",
               string.Format("The parameters '{0}' and '{1}' specify the same value; use only one of them.", firstParameter, secondParameter),
               firstParameter);
         }
      }

      public static void TryValidateInventoryItemNameLength(string name)
      {
         // A null name passes. Length is counted in .NET chars, so 80 passes and 81 fails.
         if (name != null && name.Length > MaxInventoryItemNameLength)
         {
            throw InvalidArgument("Common_SharedParameterHelper_TryValidateInventoryItemNameLength_TooLong",
               string.Format("The name '{0}' is longer than {1} characters.", name, MaxInventoryItemNameLength), name);
         }
      }

      public static void TryValidateVmCpuCount(int cpuCount, int maxCpuCount)
      {
         // Both bounds are inclusive: with a maximum of 8, counts 1 to 8 pass and 0 or 9 fail. A
         // maximum below 1 rejects every count.
         if (cpuCount < 1 || cpuCount > maxCpuCount)
         {
            throw InvalidArgument("Common_SharedParameterHelper_TryValidateVmCpuCount_InvalidCpuCount",
               string.Format("The number of CPUs ({0}) must be between 1 and {1}.", cpuCount, maxCpuCount), cpuCount);
         }
      }

      /// <summary>
      /// Shares are given as a number only with the Custom level; reservations may not exceed the
      /// limits (a negative limit means none).
      /// </summary>
      public static void TryValidateResourcePoolParameters(SharesLevel? cpuSharesLevel, int? numCpuShares,
         SharesLevel? memSharesLevel, int? numMemShares, long? cpuReservationMhz, long? cpuLimitMhz,
         long? memReservationMB, long? memLimitMB)
      {
         // Checks run in this order and the first failure is thrown, so a later problem goes
         // unreported until the earlier one is corrected.
         TryValidateShares(cpuSharesLevel, numCpuShares, "NumCpuShares", "CpuSharesLevel");
         TryValidateShares(memSharesLevel, numMemShares, "NumMemShares", "MemSharesLevel");
         TryValidateReservation(cpuReservationMhz, cpuLimitMhz, "CpuReservationMhz", "CpuLimitMhz");
         TryValidateReservation(memReservationMB, memLimitMB, "MemReservationMB", "MemLimitMB");
      }

      private static void TryValidateShares(SharesLevel? level, int? shares, string sharesParameter, string levelParameter)
      {
         // A share count with no level passes this check. For example 2000 shares with level High
         // fails, while the same count with Custom or with no level passes on to the sign check.
         if (shares.HasValue && level.HasValue && level.Value != SharesLevel.Custom)
         {
            throw InvalidArgument("Common_SharedParameterHelper_TryValidateResourcePoolParameters_SharesNotCustom",
               string.Format("'{0}' can be given only when '{1}' is Custom.", sharesParameter, levelParameter), shares);
         }
         if (shares.HasValue && shares.Value < 0)
         {
            throw InvalidArgument("Common_SharedParameterHelper_TryValidateResourcePoolParameters_NegativeShares",
               string.Format("'{0}' cannot be negative.", sharesParameter), shares);
         }
      }

      private static void TryValidateReservation(long? reservation, long? limit, string reservationParameter, string limitParameter)
      {
         // A negative limit counts as no limit. With reservation 500: limit -1 passes, limit 500
         // passes because equal is allowed, and limit 400 fails. A missing limit or reservation
         // skips the comparison.
         if (reservation.HasValue && reservation.Value < 0)
         {
            throw InvalidArgument("Common_SharedParameterHelper_TryValidateResourcePoolParameters_NegativeReservation",
               string.Format("'{0}' cannot be negative.", reservationParameter), reservation);
         }
         if (reservation.HasValue && limit.HasValue && limit.Value >= 0 && reservation.Value > limit.Value)
         {
            throw InvalidArgument("Common_SharedParameterHelper_TryValidateResourcePoolParameters_ReservationAboveLimit",
               string.Format("'{0}' ({1}) cannot be greater than '{2}' ({3}).", reservationParameter, reservation, limitParameter, limit),
               reservation);
         }
      }

      public static void TryValidateClusterVMSwapfilePolicy(VMSwapfilePolicy? policy)
      {
         // Only an explicit Inherit fails; a null policy compares unequal and passes.
         if (policy == VMSwapfilePolicy.Inherit)
         {
            throw InvalidArgument("Common_SharedParameterHelper_TryValidateClusterVMSwapfilePolicy_Inherit",
               "A cluster cannot inherit its swap file policy; use WithVM or InHostDatastore.", policy);
         }
      }

      /// <summary>
      /// The storage format of a disk provisioning type of an OVF (null when there is none).
      /// </summary>
      public static VirtualDiskStorageFormat? GetPowerCLIStorageFormat(string diskProvisioning)
      {
         // Null becomes empty, then spaces are trimmed and case is ignored. For example "
         // EagerZeroedThick " maps to EagerZeroedThick. Unknown, empty and null values return null
         // rather than throwing.
         switch ((diskProvisioning ?? string.Empty).Trim().ToLowerInvariant())
         {
            case "thin":
            case "sparse":
            case "monolithicsparse":
               return VirtualDiskStorageFormat.Thin;
            case "thick":
            case "flat":
            case "monolithicflat":
            case "lazyzeroedthick":
               return VirtualDiskStorageFormat.Thick;
            case "eagerzeroedthick":
               return VirtualDiskStorageFormat.EagerZeroedThick;
            case "twogbmaxextentsparse":
               return VirtualDiskStorageFormat.Thin2GB;
            case "twogbmaxextentflat":
               return VirtualDiskStorageFormat.Thick2GB;
            default:
               return null;
         }
      }

      /// <summary>
      /// Whether the value matches one of the wildcard patterns (any value when there are none).
      /// </summary>
      public static bool WildcardRestrictStringParameter(string value, IEnumerable<string> patterns)
      {
         // With a null or empty pattern list every value matches, including null. Otherwise the
         // result is whatever CommonUtil.MatchAny returns for all the patterns.
         if (patterns == null || !patterns.Any())
         {
            return true;
         }
         return Sdk.Util10.CommonUtil.MatchAny(patterns, value);
      }

      #endregion

      #region Addresses

      public static void TryValidateIpAddress(string ipAddress)
      {
         IPAddress address;
         // Only IPv4 passes; an address that parses as IPv6 is rejected by the family check. A
         // null value fails before parsing.
         if (ipAddress == null || !IPAddress.TryParse(ipAddress, out address) || address.AddressFamily != AddressFamily.InterNetwork)
         {
            throw InvalidArgument("Common_SharedParameterHelper_TryValidateIpAddress_Invalid",
               string.Format("'{0}' is not a valid IP address.", ipAddress), ipAddress);
         }
      }

      public static void TryValidateSubnetMask(string subnetMask)
      {
         IPAddress address;
         // After an IPv4 parse, the mask bits must also be a single run of ones from the top; see
         // IsContiguousMask.
         if (subnetMask == null || !IPAddress.TryParse(subnetMask, out address) || address.AddressFamily != AddressFamily.InterNetwork ||
             !IsContiguousMask(address.GetAddressBytes()))
         {
            throw InvalidArgument("Common_SharedParameterHelper_TryValidateSubnetMask_Invalid",
               string.Format("'{0}' is not a valid subnet mask.", subnetMask), subnetMask);
         }
      }

      private static bool IsContiguousMask(byte[] bytes)
      {
         uint mask = (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
         uint inverted = ~mask;
         return (inverted & (inverted + 1)) == 0;
      }

      /// <summary>
      /// An IPv6 address, with a "/prefix" when allowPrefix is set.
      /// </summary>
      public static void TryValidateIPv6Address(string address, bool allowPrefix, string parameterName)
      {
         string ip = address;
         bool valid = address != null;
         // A prefix is split off only when allowPrefix is set and a slash is present.
         // "2001:db8::1/64" splits into the address and 64, which is inside 0 to 128. "a/b/c"
         // gives three parts, and a prefix of 129 is out of range; both are invalid.
         if (valid && allowPrefix && address.Contains("/"))
         {
            string[] parts = address.Split('/');
            int prefix;
            ip = parts[0];
            valid = parts.Length == 2 && int.TryParse(parts[1], out prefix) && prefix >= 0 && prefix <= 128;
         }
         IPAddress parsed;
         // The family check rejects an IPv4 address even when it parses.
         if (!valid || !IPAddress.TryParse(ip, out parsed) || parsed.AddressFamily != AddressFamily.InterNetworkV6)
         {
            throw InvalidArgument("Common_SharedParameterHelper_TryValidateIPv6Address_Invalid",
               string.Format("The value '{0}' of '{1}' is not a valid IPv6 address.", address, parameterName), address);
         }
      }

      /// <summary>
      /// A MAC address (six hexadecimal pairs separated by colons) that is not a multicast address.
      /// </summary>
      public static void TryValidateStaticMacAddress(string macAddress)
      {
         // The || operators short-circuit, so Convert.ToByte runs only on a string the regex has
         // already accepted, whose first two characters are hex. A set low bit in the first octet
         // marks a group address. For example "01:..." and "ff:..." are rejected, while "00:..."
         // and "02:..." pass.
         if (macAddress == null || !MacAddressRegex.IsMatch(macAddress) ||
             (Convert.ToByte(macAddress.Substring(0, 2), 16) & 1) != 0)
         {
            throw InvalidArgument("Common_SharedParameterHelper_TryValidateStaticMacAddress_Invalid",
               string.Format("'{0}' is not a valid static MAC address.", macAddress), macAddress);
         }
      }

      /// <summary>
      /// Whether the URL is an http(s) URL that answers a HEAD request with success.
      /// </summary>
      public static bool IsUrlValidAndExisting(string url)
      {
         Uri uri;
         // Relative URLs and schemes other than http or https return false without any network
         // access.
         if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
         {
            return false;
         }
         try
         {
            // A synchronous HEAD request with a new client per call. A non-success status such as
            // 404 gives false, and only HttpRequestException is turned into false; exceptions of
            // other types reach the caller.
            using (HttpClient client = new HttpClient())
            using (HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Head, uri)))
            {
               return response.IsSuccessStatusCode;
            }
         }
         catch (HttpRequestException)
         {
            return false;
         }
      }

      #endregion

      #region States

      public static void VerifyVmPowerState(Inventory.PowerState powerState, Inventory.PowerState expectedState)
      {
         // Requires exact equality; the error's target is the actual state.
         if (powerState != expectedState)
         {
            throw new VimException("Common_SharedParameterHelper_VerifyVmPowerState_InvalidState", ErrorCategory.InvalidOperation,
               string.Format("The operation needs the virtual machine to be {0}, but it is {1}.", expectedState, powerState),
               VimExceptionSeverity.Error, powerState);
         }
      }

      public static void VerifyVmPowerState(Vim.VirtualMachinePowerState? powerState, Inventory.PowerState expectedState)
      {
         // The server-side state is first mapped onto the inventory enum, then compared as in the
         // overload above.
         VerifyVmPowerState(ToPowerState(powerState), expectedState);
      }

      private static Inventory.PowerState ToPowerState(Vim.VirtualMachinePowerState? powerState)
      {
         // Any value other than poweredOn or suspended, including null, maps to PoweredOff, so a
         // missing state satisfies an expected PoweredOff.
         switch (powerState)
         {
            case Vim.VirtualMachinePowerState.poweredOn:
               return Inventory.PowerState.PoweredOn;
            case Vim.VirtualMachinePowerState.suspended:
               return Inventory.PowerState.Suspended;
            default:
               return Inventory.PowerState.PoweredOff;
         }
      }

      public static void VerifyVmHostState(Inventory.VMHost host, params VMHostState[] validStates)
      {
         // A null host passes. An empty validStates list rejects every host, because Contains is
         // then always false.
         if (host != null && !validStates.Contains(host.ConnectionState))
         {
            throw new VimException("Common_SharedParameterHelper_VerifyVmHostState_InvalidState", ErrorCategory.InvalidOperation,
               string.Format("The operation needs the host '{0}' to be in state {1}, but it is {2}.", host.Name,
                  string.Join(" or ", validStates), host.ConnectionState),
               VimExceptionSeverity.Error, host);
         }
      }

      #endregion

      #region Containers

      public static void TryValidateDatacenterParentContainer(VIContainerInterop container)
      {
         // All container checks go through AssertContainerType, so a null container passes each of
         // them.
         AssertContainerType(container, "datacenter", typeof(Inventory.Folder));
      }

      public static void TryValidateFolderParentContainer(VIContainerInterop container)
      {
         AssertContainerType(container, "folder", typeof(Inventory.Folder), typeof(Inventory.Datacenter));
      }

      public static void TryValidateVmHostParentContainer(VIContainerInterop container)
      {
         AssertContainerType(container, "host", typeof(Inventory.Folder), typeof(Inventory.Datacenter), typeof(Inventory.Cluster),
            typeof(Inventory.ResourcePool));
      }

      public static void AssertValidClusterContainer(VIContainerInterop container)
      {
         AssertContainerType(container, "cluster", typeof(Inventory.Folder), typeof(Inventory.Datacenter));
      }

      public static void TryValidateResourcePoolParentContainer(VIContainerInterop container)
      {
         AssertContainerType(container, "resource pool", typeof(Inventory.ResourcePool), typeof(Inventory.VApp),
            typeof(Inventory.Cluster), typeof(Inventory.VMHost));
      }

      public static void TryValidateVAppParentContainer(VIContainerInterop container)
      {
         AssertContainerType(container, "vApp", typeof(Inventory.ResourcePool), typeof(Inventory.VApp),
            typeof(Inventory.Cluster), typeof(Inventory.VMHost), typeof(Inventory.Folder));
      }

      public static void AssertTemplateParentContainer(VIContainerInterop container)
      {
         AssertContainerType(container, "template", typeof(Inventory.Folder), typeof(Inventory.Datacenter));
      }

      public static void TryValidateTemplateParentContainer(VIContainerInterop container)
      {
         // Behaves exactly like AssertTemplateParentContainer.
         AssertTemplateParentContainer(container);
      }

      /// <summary>
      /// Takes any object rather than VIContainerInterop, so a datastore cluster can be checked as
      /// a location.
      /// </summary>
      public static void TryValidateDatastoreParentContainer(object container)
      {
         AssertContainerType(container, "datastore", typeof(Inventory.Folder), typeof(Inventory.Datacenter),
            typeof(Types.V1.DatastoreManagement.DatastoreCluster));
      }

      /// <summary>
      /// Whether the item is one of the location types (any item when none are given).
      /// </summary>
      public static bool IsInventoryLocationValid(object item, IEnumerable<Type> validLocationTypes)
      {
         // A null item is always invalid. A null type list accepts any non-null item, but an empty
         // list accepts none, because Any over no types is false.
         return item != null && (validLocationTypes == null || validLocationTypes.Any(type => type.IsInstanceOfType(item)));
      }

      private static void AssertContainerType(object container, string itemKind, params Type[] validTypes)
      {
         if (container == null)
         {
            return;
         }
         // IsInstanceOfType also accepts subclasses of each listed type. The message joins the
         // type names, for example "Folder or Datacenter".
         if (!validTypes.Any(type => type.IsInstanceOfType(container)))
         {
            throw InvalidArgument("Common_SharedParameterHelper_InvalidParentContainer",
               string.Format("'{0}' is not a valid location for a {1}; the location must be a {2}.", NameOf(container), itemKind,
                  string.Join(" or ", validTypes.Select(type => type.Name))),
               container);
         }
      }

      #endregion

      #region Objects and clients

      public static void AssertNotNull(object value, string parameterName)
      {
         if (value == null)
         {
            // The error's target is the parameter name, because the value is null.
            throw InvalidArgument("Common_SharedParameterHelper_AssertNotNull_Null",
               string.Format("The value of '{0}' cannot be null.", parameterName), parameterName);
         }
      }

      public static void AssertNotNullOrEmpty(string value, string parameterName)
      {
         // A string of only spaces passes.
         if (string.IsNullOrEmpty(value))
         {
            throw InvalidArgument("Common_SharedParameterHelper_AssertNotNullOrEmpty_Empty",
               string.Format("The value of '{0}' cannot be null or empty.", parameterName), parameterName);
         }
      }

      public static void AssertSameClient(VIObjectCoreInterop item, VIAutomation client)
      {
         // Fails only when the item, its client and the given client are all present and the two
         // connection ids differ. Any null among them lets the check pass.
         if (item != null && client != null && item.Client != null && item.Client.ConnectionId != client.ConnectionId)
         {
            throw InvalidArgument("Common_SharedParameterHelper_AssertSameClient_OtherServer",
               string.Format("'{0}' is on another server.", NameOf(item)), item);
         }
      }

      /// <summary>
      /// The items that are on the client's server (null when no items are given).
      /// </summary>
      public static List<T> FilterListByClient<T>(IEnumerable<T> items, VIAutomation client) where T : VIObjectCoreInterop
      {
         if (items == null)
         {
            return null;
         }
         // Keeps the input order. A null client, or items without a client, yield no matches, so
         // the result is then an empty list rather than null.
         return items.Where(item => item != null && item.Client != null && client != null && item.Client.ConnectionId == client.ConnectionId).ToList();
      }

      /// <summary>
      /// The items without those that lie below another item of the list.
      /// </summary>
      public static List<T> ExcludeChildInventoryItems<T>(IEnumerable<T> items) where T : InventoryItemInterop
      {
         // A null input gives an empty list and null entries are dropped. Each item must also be a
         // Sdk.Types.V1.VIObject, or the cast below throws. Example: with a folder F and a VM V
         // whose parent chain reaches F, V is dropped and F is kept.
         List<T> list = items == null ? new List<T>() : items.Where(item => item != null).ToList();
         HashSet<string> ids = new HashSet<string>(list.Select(item => ((Sdk.Types.V1.VIObject)item).Id));
         // Only parents are compared with the id set, never the item itself, so an item listed
         // twice stays twice.
         return list.Where(item => !HasAncestorIn(item, ids)).ToList();
      }

      private static bool HasAncestorIn(InventoryItemInterop item, HashSet<string> ids)
      {
         // Walks up one parent at a time, looking each parent up on the item's own client. The
         // walk ends at a null parent id, at a lookup that returns null, or at an id already seen,
         // so a cycle cannot loop forever.
         VIAutomation client = ((VIObjectCoreInterop)item).Client;
         HashSet<string> seen = new HashSet<string>();
         string parentId = GetParentId(item);
         while (parentId != null && seen.Add(parentId))
         {
            if (ids.Contains(parentId))
            {
               return true;
            }
            // Costs one server lookup per level, for every item in the list.
            parentId = GetParentId(client.MoService.GetMoById(parentId));
         }
         return false;
      }

      /// <summary>
      /// The id of the inventory parent (ParentId, or ParentFolderId of a datacenter); null for none.
      /// </summary>
      private static string GetParentId(object item)
      {
         if (item == null)
         {
            return null;
         }
         // Uses reflection by property name and prefers ParentId. A value that is not a string, or
         // a missing property, gives null.
         System.Reflection.PropertyInfo property = item.GetType().GetProperty("ParentId") ?? item.GetType().GetProperty("ParentFolderId");
         return property == null ? null : property.GetValue(item, null) as string;
      }

      /// <summary>
      /// Fails when the server no longer has the object.
      /// </summary>
      public static void AssertObjectExistsServerSide(InventoryItemInterop entity)
      {
         // The entity must also be a VIObjectCoreInterop, a VIObject and, for the message, a
         // NamedObject; the casts throw otherwise. A null from GetMoById is taken to mean the
         // object is gone.
         VIAutomation client = ((VIObjectCoreInterop)entity).Client;
         if (client.MoService.GetMoById(((Sdk.Types.V1.VIObject)entity).Id) == null)
         {
            throw new VimException("Common_SharedParameterHelper_AssertObjectExistsServerSide_NotFound", ErrorCategory.ObjectNotFound,
               string.Format("The object '{0}' was not found on the server.", ((Sdk.Types.V1.NamedObject)entity).Name), VimExceptionSeverity.Error, entity,
               null, null, client.ConnectionId);
         }
      }

      /// <summary>
      /// Alarms are defined on folders, datacenters, clusters, resource pools, vApps, hosts,
      /// virtual machines, datastores and datastore clusters.
      /// </summary>
      public static void AssertPowerCliObjectSupportsAlarms(VIObjectCoreInterop obj)
      {
         Type[] types = { typeof(Inventory.Folder), typeof(Inventory.Datacenter), typeof(Inventory.Cluster),
            typeof(Inventory.ResourcePool), typeof(Inventory.VApp), typeof(Inventory.VMHost), typeof(Inventory.VirtualMachine),
            typeof(Types.V1.DatastoreManagement.Datastore), typeof(Types.V1.DatastoreManagement.DatastoreCluster) };
         // A null object passes. IsInstanceOfType also accepts subclasses of the listed types.
         if (obj != null && !types.Any(type => type.IsInstanceOfType(obj)))
         {
            throw InvalidArgument("Common_SharedParameterHelper_AssertPowerCliObjectSupportsAlarms_NotSupported",
               string.Format("Alarms are not supported on '{0}'.", NameOf(obj)), obj);
         }
      }

      /// <summary>
      /// The datastore must be accessible and writable.
      /// </summary>
      public static void AssertDatastoreIsWritable(Vim.VirtualMachineDatastoreInfo info, VIAutomation client)
      {
         if (info == null || info.Datastore == null)
         {
            return;
         }
         // Fails when the datastore is inaccessible, or when a mode is given that is not exactly
         // "readWrite" (case-sensitive). A null mode on an accessible datastore passes, and
         // missing info or a missing datastore passes silently.
         if (!info.Datastore.Accessible || (info.Mode != null && info.Mode != "readWrite"))
         {
            throw new VimException("Common_SharedParameterHelper_AssertDatastoreIsWritable_ReadOnly", ErrorCategory.InvalidOperation,
               string.Format("The datastore '{0}' is not accessible or not writable.", info.Datastore.Name),
               VimExceptionSeverity.Error, info.Datastore.Name, null, null, client == null ? null : client.ConnectionId);
         }
      }

      /// <summary>
      /// VMFS 5 needs a host of version 5 or later, VMFS 6 one of 6.5 or later.
      /// </summary>
      public static void AssertVmfsVersionIsSupportedByHost(Version vmfsVersion, Inventory.VMHost host)
      {
         // A null or unparsable host version becomes 0.0, which fails every requirement below.
         Version hostVersion = ParseVersion(host.Version);
         // Required host version: 3.0 for VMFS below 5, 5.0 for VMFS 5, and 6.5 for VMFS 6.
         // Example: VMFS 6 on host "6.0.0" fails because 6.0.0 is below 6.5, while "6.7.0" passes.
         // A VMFS major below 3 or above 6, or a null version, fails whatever the host.
         Version needed = vmfsVersion == null || vmfsVersion.Major < 5 ? new Version(3, 0)
            : vmfsVersion.Major == 5 ? new Version(5, 0) : new Version(6, 5);
         if (vmfsVersion == null || vmfsVersion.Major < 3 || vmfsVersion.Major > 6 || hostVersion < needed)
         {
            throw HostArgumentError("Common_SharedParameterHelper_AssertVmfsVersionIsSupportedByHost_NotSupported",
               string.Format("The host '{0}' does not support the file system version {1}.", host.Name, vmfsVersion), host);
         }
         // Stored only after the check passes, and only for the current thread, for the next block
         // size check.
         _vmfsVersionAsked = vmfsVersion;
      }

      /// <summary>
      /// The VMFS version last asserted above, taken by the block size check that follows it.
      /// </summary>
      [ThreadStatic]
      private static Version _vmfsVersionAsked;

      /// <summary>
      /// Block sizes of 1, 2, 4 and 8 MB; VMFS 5 and later take 1 MB only. The VMFS version is the one just
      /// asserted above, or else the host's default (5 on hosts of version 5 and later).
      /// </summary>
      public static void AssertBlockSizeIsSupportedByHost(int blockSizeMb, Inventory.VMHost host)
      {
         // Read and then cleared, so one stored version affects a single block size check. Without
         // one, the host version stands in for the VMFS version. For example host "6.7" allows
         // only 1 MB, while host "4.1" allows 1, 2, 4 or 8 MB.
         Version vmfsVersion = _vmfsVersionAsked ?? ParseVersion(host.Version);
         _vmfsVersionAsked = null;
         bool valid = vmfsVersion.Major >= 5
            ? blockSizeMb == 1
            : blockSizeMb == 1 || blockSizeMb == 2 || blockSizeMb == 4 || blockSizeMb == 8;
         if (!valid)
         {
            throw HostArgumentError("Common_SharedParameterHelper_AssertBlockSizeIsSupportedByHost_NotSupported",
               string.Format("The host '{0}' does not support a block size of {1} MB.", host.Name, blockSizeMb), host);
         }
      }

      private static Version ParseVersion(string version)
      {
         Version result;
         // Null or unparsable text gives 0.0 instead of an exception.
         return Version.TryParse(version, out result) ? result : new Version(0, 0);
      }

      private static VimException HostArgumentError(string errorId, string message, object target)
      {
         // Unlike the private InvalidArgument helper, this returns an instance of
         // Types.V1.ErrorHandling.InvalidArgument. The remaining constructor arguments are null.
         return new Types.V1.ErrorHandling.InvalidArgument(errorId, ErrorCategory.InvalidArgument, message,
            VimExceptionSeverity.Error, target, null, null, null, null, null, null, null, null);
      }

      /// <summary>
      /// Fails in a 64-bit process: the guest operations of servers older than API 5.0 need a
      /// 32-bit process.
      /// </summary>
      public static void TryVerify32bitArchitecture()
      {
         // Depends only on the bitness of this process; the server version is not looked at here.
         if (Environment.Is64BitProcess)
         {
            throw new VimException("Common_SharedParameterHelper_TryVerify32bitArchitecture_64bit", ErrorCategory.NotSupported,
               "This operation is supported only in a 32-bit process for servers older than API 5.0.", VimExceptionSeverity.Error);
         }
      }

      #endregion

      #region Credentials

      /// <summary>
      /// Whether the host can ask the user (an interactive session with a user interface).
      /// </summary>
      public static bool InInteractiveMode(PSHostUserInterface ui)
      {
         // The cheap checks come first. There is no UI, the environment is not interactive, or
         // some command-line argument starts with "-noni", ignoring case, which matches
         // "-NonInteractive". Any of these returns false without touching the host.
         if (ui == null || !Environment.UserInteractive ||
             Environment.GetCommandLineArgs().Any(arg => arg.StartsWith("-noni", StringComparison.OrdinalIgnoreCase)))
         {
            return false;
         }
         try
         {
            // Reading RawUI can throw on hosts that have no raw UI; those exception types are
            // taken to mean not interactive.
            return ui.RawUI != null;
         }
         catch (Exception ex) when (ex is HostException || ex is NotImplementedException || ex is PSNotImplementedException)
         {
            return false;
         }
      }

      /// <summary>
      /// Takes user and password from the credential when given; a missing user name (when
      /// validateUsername) or password is asked for through the UI, or is an error without UI.
      /// </summary>
      public static void TryValidateCredential(PSCredential credential, ref string user, ref SecureString password,
         string credentialType, bool invalidateUsername, PSHostUserInterface ui)
      {
         // Merging comes first, so giving both a credential and a user or password fails before
         // any prompt. Example: no credential, user "root", no password and a UI present, so a
         // prompt proposes "root".
         MergeCredential(credential, ref user, ref password, credentialType);
         if ((string.IsNullOrEmpty(user) && invalidateUsername) || password == null)
         {
            if (ui == null)
            {
               throw InvalidArgument("Common_SharedParameterHelper_TryValidateCredential_Missing",
                  string.Format("Specify the user name and password of the {0} credential.", credentialType), credentialType);
            }
            // A cancelled prompt leaves the values unchanged, so the second check then throws the
            // same error.
            PromptForCredential(ref user, ref password, credentialType, ui);
            if ((string.IsNullOrEmpty(user) && invalidateUsername) || password == null)
            {
               throw InvalidArgument("Common_SharedParameterHelper_TryValidateCredential_Missing",
                  string.Format("Specify the user name and password of the {0} credential.", credentialType), credentialType);
            }
         }
      }

      public static void TryValidateGuestCredentials(VIAutomation client, PSCredential credential, ref string user,
         ref SecureString password, PSHostUserInterface ui)
      {
         // The UI is passed on only in an interactive session, so otherwise a missing value is an
         // error rather than a prompt. A guest user name is always required.
         TryValidateCredential(credential, ref user, ref password, "guest", true, InInteractiveMode(ui) ? ui : null);
      }

      /// <summary>
      /// Takes user and password from the credential; giving both a credential and a user or
      /// password is an error.
      /// </summary>
      public static void MergeCredential(PSCredential credential, ref string user, ref SecureString password, string credentialType)
      {
         if (credential == null)
         {
            return;
         }
         // An empty user string counts as not given, so an empty user with no password does not
         // conflict.
         if (!string.IsNullOrEmpty(user) || password != null)
         {
            throw InvalidArgument("Common_SharedParameterHelper_MergeCredential_Conflict",
               string.Format("Specify either the {0} credential or the {0} user and password, not both.", credentialType), credentialType);
         }
         user = credential.UserName == null ? null : credential.UserName.TrimStart('\\');
         password = credential.Password;
      }

      /// <summary>
      /// Asks the user for the credential; the user name given is proposed.
      /// </summary>
      public static void PromptForCredential(ref string user, ref SecureString password, string credentialType, PSHostUserInterface ui)
      {
         // The target name is the empty string. A null result, as on cancel, leaves user and
         // password as they were.
         PSCredential credential = ui.PromptForCredential("Specify Credential",
            string.Format("Please specify {0} credential", credentialType), user, string.Empty);
         if (credential != null)
         {
            user = credential.UserName == null ? null : credential.UserName.TrimStart('\\');
            password = credential.Password;
         }
      }

      public static void PromptForCredential(ref string user, out SecureString password, bool useSecureString,
         string credentialType, PSHostUserInterface ui)
      {
         // The password is reset before prompting, so after a cancel it is null while the user
         // keeps its proposed value.
         password = null;
         PromptForCredential(ref user, ref password, credentialType, ui);
      }

      /// <summary>
      /// Splits "domain\id" (or "id@domain") into its domain and its id (no domain: null).
      /// </summary>
      public static void ParseAccountFullName(string accountName, out string domain, out string id)
      {
         domain = null;
         id = accountName;
         if (accountName == null)
         {
            return;
         }
         int slash = accountName.IndexOf('\\');
         int at = accountName.LastIndexOf('@');
         if (slash >= 0)
         {
            domain = accountName.Substring(0, slash);
            id = accountName.Substring(slash + 1);
         }
         else if (at >= 0)
         {
            domain = accountName.Substring(at + 1);
            id = accountName.Substring(0, at);
         }
      }

      #endregion

      #region CHAP

      public static void TryValidateChapAuthenticationSettings(ChapType? chapType, string chapName, string chapPassword,
         bool? mutualChapEnabled, string mutualChapName, string mutualChapPassword)
      {
         // Passes null for both inherit flags, so no inherit conflict can be raised.
         TryValidateChapAuthenticationSettings(chapType, chapName, chapPassword, mutualChapEnabled, mutualChapName,
            mutualChapPassword, null, null);
      }

      /// <summary>
      /// CHAP name and password need CHAP not to be prohibited; mutual CHAP needs CHAP to be
      /// required; inherited settings cannot be given at the same time.
      /// </summary>
      public static void TryValidateChapAuthenticationSettings(ChapType? chapType, string chapName, string chapPassword,
         bool? mutualChapEnabled, string mutualChapName, string mutualChapPassword, bool? inheritChap, bool? inheritMutualChap)
      {
         TryValidateConflictingChapAuthenticationSettings(chapType, chapName, chapPassword, mutualChapEnabled, mutualChapName,
            mutualChapPassword, inheritChap, inheritMutualChap);
         // Runs after the conflict checks. Mutual CHAP enabled with no CHAP type given passes.
         if (mutualChapEnabled == true && chapType.HasValue && chapType.Value != ChapType.Required)
         {
            throw ChapError("Mutual CHAP can be enabled only when the CHAP type is Required.");
         }
      }

      public static void TryValidateConflictingChapAuthenticationSettings(ChapType? chapType, string chapName,
         string chapPassword, bool? mutualChapEnabled, string mutualChapName, string mutualChapPassword, bool? inheritChap,
         bool? inheritMutualChap)
      {
         // Checks run in order and only the first failure is reported. Null flags and types skip
         // their check.
         if (chapType == ChapType.Prohibited && (chapName != null || chapPassword != null))
         {
            throw ChapError("A CHAP name or password cannot be given when CHAP is prohibited.");
         }
         if (mutualChapEnabled == false && (mutualChapName != null || mutualChapPassword != null))
         {
            throw ChapError("A mutual CHAP name or password cannot be given when mutual CHAP is disabled.");
         }
         // When CHAP is inherited, even the CHAP type may not be given.
         if (inheritChap == true && (chapType.HasValue || chapName != null || chapPassword != null))
         {
            throw ChapError("CHAP settings cannot be given when they are inherited.");
         }
         if (inheritMutualChap == true && (mutualChapEnabled.HasValue || mutualChapName != null || mutualChapPassword != null))
         {
            throw ChapError("Mutual CHAP settings cannot be given when they are inherited.");
         }
      }

      /// <summary>
      /// The CHAP name: the given one, else the iSCSI name when CHAP is used (generated is then true).
      /// </summary>
      public static string GetDefaultChapName(string iScsiName, string chapName, ChapType? chapType, out bool generated)
      {
         // A given name always wins. Example: no name and type Required returns the iSCSI name
         // with generated true. No name and type Prohibited or no type returns null with generated
         // false.
         generated = chapName == null && chapType.HasValue && chapType.Value != ChapType.Prohibited;
         return generated ? iScsiName : chapName;
      }

      public static string GetDefaultMutualChapName(string iScsiName, string mutualChapName, bool? mutualChapEnabled, out bool generated)
      {
         // A name is generated only when mutual CHAP is explicitly enabled and no name is given; a
         // null flag counts as not enabled.
         generated = mutualChapName == null && mutualChapEnabled == true;
         return generated ? iScsiName : mutualChapName;
      }

      public static string GetDefaultMutualChapName(string iScsiName, string mutualChapName, string mutualChapPassword,
         bool? mutualChapEnabled, out bool generated)
      {
         return GetDefaultMutualChapName(iScsiName, mutualChapName, mutualChapEnabled, out generated);
      }

      private static VimException ChapError(string message)
      {
         return InvalidArgument("Common_SharedParameterHelper_ChapAuthenticationSettings_Invalid", message, null);
      }

      #endregion

      #region NIC teaming

      /// <summary>
      /// The same adapter cannot be active, standby or unused at once; a beacon interval needs the
      /// beacon probing failure detection.
      /// </summary>
      public static void ValidateSetSwitchNicTeamingPolicy(LoadBalancingPolicy? loadBalancingPolicy,
         NetworkFailoverDetectionPolicy? failoverDetectionPolicy, int? beaconInterval, bool? notifySwitches, bool? failbackEnabled,
         IEnumerable<object> nicToMakeActive, IEnumerable<object> nicToMakeStandby, IEnumerable<object> nicToMakeUnused)
      {
         // The beacon interval is rejected only when the policy is explicitly LinkStatus; a null
         // policy lets it pass.
         if (beaconInterval.HasValue && failoverDetectionPolicy == NetworkFailoverDetectionPolicy.LinkStatus)
         {
            throw InvalidArgument("Common_SharedParameterHelper_ValidateNicTeamingPolicy_BeaconInterval",
               "A beacon interval can be set only with the BeaconProbing failover detection policy.", beaconInterval);
         }
         AssertDistinctNics(nicToMakeActive, nicToMakeStandby, nicToMakeUnused);
      }

      public static void ValidateSetPortGroupNicTeamingPolicy(LoadBalancingPolicy? loadBalancingPolicy,
         NetworkFailoverDetectionPolicy? failoverDetectionPolicy, bool? notifySwitches, bool? failbackEnabled,
         IEnumerable<object> nicToMakeActive, IEnumerable<object> nicToMakeStandby, IEnumerable<object> nicToMakeUnused,
         bool? inheritFailback, bool? inheritFailoverOrder, bool? inheritLoadBalancingPolicy,
         bool? inheritNetworkFailoverDetectionPolicy, bool? inheritNotifySwitches)
      {
         // Each inherit flag set to true conflicts with its own explicit setting. The failover
         // order covers all three adapter lists, and empty or null lists do not count as given.
         if ((inheritFailback == true && failbackEnabled.HasValue) ||
             (inheritLoadBalancingPolicy == true && loadBalancingPolicy.HasValue) ||
             (inheritNetworkFailoverDetectionPolicy == true && failoverDetectionPolicy.HasValue) ||
             (inheritNotifySwitches == true && notifySwitches.HasValue) ||
             (inheritFailoverOrder == true && (Any(nicToMakeActive) || Any(nicToMakeStandby) || Any(nicToMakeUnused))))
         {
            throw InvalidArgument("Common_SharedParameterHelper_ValidateNicTeamingPolicy_InheritConflict",
               "A setting cannot be given together with the switch that inherits it.", null);
         }
         AssertDistinctNics(nicToMakeActive, nicToMakeStandby, nicToMakeUnused);
      }

      /// <summary>
      /// Here items.Any() binds to the LINQ extension method, not to this method, because
      /// extension-call syntax does not bind to a plain static method.
      /// </summary>
      private static bool Any(IEnumerable<object> items)
      {
         return items != null && items.Any();
      }

      private static void AssertDistinctNics(params IEnumerable<object>[] lists)
      {
         HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
         foreach (IEnumerable<object> list in lists.Where(l => l != null))
         {
            // Duplicates inside one list are first collapsed by case-insensitive name, so "vmnic0"
            // twice in the active list passes. "vmnic0" as active and "VMNIC0" as standby fails.
            // Null lists and null entries are skipped.
            foreach (object nic in list.Where(n => n != null).GroupBy(NameOf, StringComparer.OrdinalIgnoreCase).Select(g => g.First()))
            {
               string name = NameOf(nic);
               if (!names.Add(name))
               {
                  throw InvalidArgument("Common_SharedParameterHelper_ValidateNicTeamingPolicy_NicTwice",
                     string.Format("The network adapter '{0}' is given for more than one role.", name), nic);
               }
            }
         }
      }

      #endregion

      /// <summary>
      /// A named object gives its Name and a string wrapper gives its text; anything else goes
      /// through Convert.ToString.
      /// </summary>
      private static string NameOf(object obj)
      {
         Sdk.Types.V1.NamedObject named = obj as Sdk.Types.V1.NamedObject;
         if (named != null)
         {
            return named.Name;
         }
         Sdk.Interop.V1.StringWrapper wrapper = obj as Sdk.Interop.V1.StringWrapper;
         return wrapper != null ? wrapper.String : Convert.ToString(obj);
      }

      private static VimException InvalidArgument(string errorId, string message, object target)
      {
         // Every error built here uses category InvalidArgument and severity Error, with the given
         // object as its target.
         return new VimException(errorId, ErrorCategory.InvalidArgument, message, VimExceptionSeverity.Error, target);
      }
   }
}
