using System;

namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// The level of shares for a VM.
   /// </summary>
   public enum SharesLevel
   {
      /// <summary>
      /// Enum value representing a custom level of shares
      /// </summary>
      Custom = 0,

      /// <summary>
      /// Enum value representing a high level of shares.
      /// </summary>
      High = 1,

      /// <summary>
      /// Enum value representing a low level of shares.
      /// </summary>
      Low = 2,

      /// <summary>
      /// Enum value representing a normal level of shares.
      /// </summary>
      Normal = 3,
   };

   /// <summary>
   /// Specify how to handle invalid certificates.
   /// Possible values are:
   /// * "Fail" - the connection to the server fails
   /// * "Prompt" - PowerCLI prompts the user to accept the certificate and continue
   /// * "Warn" - PowerCLI reports the issue and continue
   /// * "Ignore" - PowerCLI ignores the issue and continue
   /// This setting requires confirmation when changing it.
   /// </summary>
   public enum BadCertificateAction
   {
      /// <summary>
      /// No action. The existing user preferences are used.
      /// </summary>
      Unset = 0,

      /// <summary>
      /// Fail the connection to the server.
      /// </summary>
      Fail = 1,

      /// <summary>
      /// Prompt the user to accept the certificate and continue.
      /// </summary>
      Prompt,

      /// <summary>
      /// Report the issue and continue.
      /// </summary>
      Warn,

      /// <summary>
      /// Ignore the issue and continue.
      /// </summary>
      Ignore
   };

   /// <summary>
   /// Specify which policy to use for HTTP requests.
   /// This setting requires confirmation when changing it.
   /// </summary>
   public enum ProxyPolicy
   {
      /// <summary>
      /// Don't use a proxy for HTTP requests.
      /// </summary>
      NoProxy,

      /// <summary>
      /// Use the System proxy for HTTP requests.
      /// </summary>
      UseSystemProxy
   };

   /// <summary>
   /// Specify whether cmdlets will connect to one or multiple servers by default.
   /// This setting is server specific and requires confirmation when changing it.
   /// </summary>
   public enum DefaultVIServerMode
   {
      /// <summary>
      /// Each cmdlet will connect by default to a single server.
      /// </summary>
      Single = 0,

      /// <summary>
      /// Each cmdlet will connect by default to multiple servers.
      /// </summary>
      Multiple = 1
   };

   /// <summary>
   /// Specifies whether the setting should be configured for the current session only, all user sessions, or for all users.
   /// </summary>
   [Flags]
   public enum ConfigurationScope
   {
      /// <summary>
      /// The configuration applies to the current session.
      /// </summary>
      Session = 1,
      /// <summary>
      /// The configurationapplies to all sessions of the current user.
      /// </summary>
      User = 2,
      /// <summary>
      /// The configuration applies to all users
      /// </summary>
      AllUsers = 4
   }

   /// <summary>
   /// Specifies the DNS configuration policy.
   /// </summary>
   public enum DhcpPolicy
   {
      /// <summary>
      /// Static Dns configuration policy.
      /// </summary>
      Static = 0,

      /// <summary>
      /// Dhcp-based Dns configuration policy.
      /// </summary>
      Dhcp = 1,

      /// <summary>
      /// The configuration policy is unknown.
      /// </summary>
      Unknown = 2
   }

   /// <summary>
   /// Prompt action behavior
   /// </summary>
   public enum PromptAction
   {
      /// <summary>
      /// Always deny the action. There is no need to prompt the user.
      /// </summary>
      Deny,

      /// <summary>
      /// Prompt for each individual host once
      /// </summary>
      Once,

      /// <summary>
      /// Prompt for each individual host always
      /// </summary>
      Always,

      /// <summary>
      /// Prompt for all servers - once
      /// </summary>
      All
   }

   /// <summary>
   /// The scope of the setting.
   /// </summary>
   public enum AdvancedSettingType
   {
      /// <summary>
      /// HA Cluster advanced setting scope.
      /// </summary>
      ClusterHA,
      /// <summary>
      /// VM advanced setting scope.
      /// </summary>
      VM,
      /// <summary>
      /// DRS Cluster advanced setting scope.
      /// </summary>
      ClusterDRS,
      /// <summary>
      /// ESX Host advanced setting scope.
      /// </summary>
      VMHost,
      /// <summary>
      /// Datastore Cluster advanced setting scope.
      /// </summary>
      DatastoreClusterSDRS,
      /// <summary>
      /// VIServer advanced setting scope.
      /// </summary>
      VIServer
   }

   /// <summary>
   /// Specifies the VM's Swapfile policy.
   /// </summary>
   public enum VMSwapfilePolicy
   {
      /// <summary>
      /// Virtual machine swapfile policy to be stored with the virtual machine.
      /// </summary>
      WithVM,
      /// <summary>
      /// Virtual machine swapfile policy to be inherited from host configuration.
      /// </summary>
      Inherit,
      /// <summary>
      /// Virtual machine swapfile policy to be stored on a host-local swapfile datastore.
      /// </summary>
      InHostDatastore
   }

   /// <summary>
   /// Supported AggregationFunctions
   /// </summary>
   public enum AggregationFunction
   {
      /// <summary>
      /// Grand total of values.
      /// </summary>
      SUM,
      /// <summary>
      /// Average value.
      /// </summary>
      AVG,
      /// <summary>
      /// Average value.
      /// </summary>
      AVERAGE,
      /// <summary>
      /// Minimum value.
      /// </summary>
      MIN,
      /// <summary>
      /// Maximum value.
      /// </summary>
      MAX,
      /// <summary>
      /// Number of distinct values. Uniqueness is determine by string match of the values.
      /// </summary>
      UNIQUE,
      /// <summary>
      /// Number of input samples.
      /// </summary>
      COUNT,
   }

   /// <summary>
   /// Types of scripts, supported in Macs
   /// </summary>
   public enum ScriptType
   {
      /// <summary>
      /// Power scheme for the executed script
      /// </summary>
      Powershell = 0,
      /// <summary>
      /// Batch scheme for the executed script
      /// </summary>
      Bat = 1,
      /// <summary>
      /// Bash scheme for the executed script
      /// </summary>
      Bash = 2
   }

   /// <summary>
   /// Specifies the format of the virtual machine's files.
   /// </summary>
   public enum VAppStorageFormat
   {
      /// <summary>
      /// Persist your vApp's parameters in an Open Virtualization Format file set.
      /// </summary>
      Ovf,

      /// <summary>
      /// Persist your vApp's parameters in a single Open Virtualization Format archive.
      /// </summary>
      Ova
   }

   /// <summary>
   /// Severity of an Event.
   /// </summary>
   public enum EventCategory
   {
      /// <summary>
      /// Event is of severity Error
      /// </summary>
      Error,
      /// <summary>
      /// Event is informational.
      /// </summary>
      Info,
      /// <summary>
      /// Event is of severity Warning.
      /// </summary>
      Warning
   }

   /// <summary>
   /// Specifies the IP version to use.
   /// </summary>
   public enum IPVersion
   {
      /// <summary>
      /// Use only IPv4.
      /// </summary>
      IPv4,

      /// <summary>
      /// Use only IPv6.
      /// </summary>
      IPv6
   }
}

namespace EvteTo.VimAutomation.ViCore.Types.V1.Cluster
{
   /// <summary>
   /// Lists the different drs modes
   /// </summary>
   public enum DrsAutomationLevel
   {
      /// <summary>
      /// Disable
      /// </summary>
      Disabled,
      /// <summary>
      /// Fully automated
      /// </summary>
      FullyAutomated,
      /// <summary>
      /// Manual
      /// </summary>
      Manual,
      /// <summary>
      /// Partially automatic
      /// </summary>
      PartiallyAutomated,
      /// <summary>
      /// As specified by cluster settings
      /// </summary>
      AsSpecifiedByCluster,
   }

   /// <summary>
   /// Lists the different drs modes
   /// </summary>
   [Obsolete("Use 'DrsAutomationLevel' instead.", false)]
   public enum DrsMode
   {
      /// <summary>
      /// Fully automated
      /// </summary>
      FullyAutomated,
      /// <summary>
      /// Manual
      /// </summary>
      Manual,
      /// <summary>
      /// Partially automatic
      /// </summary>
      PartiallyAutomated
   }

   /// <summary>
   /// Specifies High Availability restart priority.
   /// </summary>
   public enum HARestartPriority
   {
      /// <summary>
      /// High Availability is disabled.
      /// </summary>
      Disabled,
      /// <summary>
      /// Low restart priority.
      /// </summary>
      Low,
      /// <summary>
      /// Medium restart priority.
      /// </summary>
      Medium,
      /// <summary>
      /// High restart priority.
      /// </summary>
      High,
      /// <summary>
      /// Cluster restart priority.
      /// </summary>
      ClusterRestartPriority
   }

   /// <summary>
   /// Specifies High Availability isolation response.
   /// </summary>
   public enum HAIsolationResponse
   {
      /// <summary>
      /// Take the cluster specified isolation response.
      /// </summary>
      AsSpecifiedByCluster,
      /// <summary>
      /// Power off the guest.
      /// </summary>
      PowerOff,
      /// <summary>
      /// Do nothing when host is isolated.
      /// </summary>
      DoNothing,
      /// <summary>
      /// Shutdown the guest operating system.
      /// </summary>
      Shutdown
   }
}
