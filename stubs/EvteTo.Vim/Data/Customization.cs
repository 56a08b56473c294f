// Stand-in for the EvteTo.Vim client library's data objects: written from its callers in this project.
namespace EvteTo.Vim
{
   public class CustomizationAdapterMapping : DynamicData
   {
      public CustomizationIPSettings Adapter { get; set; }
      public string MacAddress { get; set; }
   }
   public class CustomizationCustomIpGenerator : CustomizationIpGenerator
   {
      public string Argument { get; set; }
   }
   public class CustomizationCustomName : CustomizationName
   {
      public string Argument { get; set; }
   }
   public class CustomizationDhcpIpGenerator : CustomizationIpGenerator { }
   public class CustomizationFixedIp : CustomizationIpGenerator
   {
      public string IpAddress { get; set; }
   }
   public class CustomizationFixedName : CustomizationName
   {
      public string Name { get; set; }
   }
   public class CustomizationGlobalIPSettings : DynamicData
   {
      public string[] DnsServerList { get; set; }
      public string[] DnsSuffixList { get; set; }
   }
   public class CustomizationGuiRunOnce : DynamicData
   {
      public string[] CommandList { get; set; }
   }
   public class CustomizationGuiUnattended : DynamicData
   {
      public bool AutoLogon { get; set; }
      public int AutoLogonCount { get; set; }
      public CustomizationPassword Password { get; set; }
      public int TimeZone { get; set; }
   }
   public class CustomizationIPSettings : DynamicData
   {
      public string[] DnsServerList { get; set; }
      public string[] Gateway { get; set; }
      public CustomizationIpGenerator Ip { get; set; }
      public string PrimaryWINS { get; set; }
      public string SecondaryWINS { get; set; }
      public string SubnetMask { get; set; }
   }
   public class CustomizationIdentification : DynamicData
   {
      public string DomainAdmin { get; set; }
      public CustomizationPassword DomainAdminPassword { get; set; }
      public string JoinDomain { get; set; }
      public string JoinWorkgroup { get; set; }
   }
   public class CustomizationIdentitySettings : DynamicData { }
   public class CustomizationIpGenerator : DynamicData { }
   public class CustomizationLicenseFilePrintData : DynamicData
   {
      public CustomizationLicenseDataMode AutoMode { get; set; }
      public int? AutoUsers { get; set; }
   }
   public class CustomizationLinuxOptions : CustomizationOptions { }
   public class CustomizationLinuxPrep : CustomizationIdentitySettings
   {
      public string Domain { get; set; }
      public CustomizationName HostName { get; set; }
   }
   public class CustomizationName : DynamicData { }
   public class CustomizationOptions : DynamicData { }
   public class CustomizationPassword : DynamicData
   {
      public bool PlainText { get; set; }
      public string Value { get; set; }
   }
   public class CustomizationPrefixName : CustomizationName
   {
      public string Base { get; set; }
   }
   public class CustomizationSpec : DynamicData
   {
      public sbyte[] EncryptionKey { get; set; }
      public CustomizationGlobalIPSettings GlobalIPSettings { get; set; }
      public CustomizationIdentitySettings Identity { get; set; }
      public CustomizationAdapterMapping[] NicSettingMap { get; set; }
      public CustomizationOptions Options { get; set; }
   }
   public class CustomizationSpecInfo : DynamicData
   {
      public string Description { get; set; }
      public System.DateTime? LastUpdateTime { get; set; }
      public string Name { get; set; }
      public string Type { get; set; }
   }
   public class CustomizationSpecItem : DynamicData
   {
      public CustomizationSpecInfo Info { get; set; }
      public CustomizationSpec Spec { get; set; }
   }
   public class CustomizationSysprep : CustomizationIdentitySettings
   {
      public CustomizationGuiRunOnce GuiRunOnce { get; set; }
      public CustomizationGuiUnattended GuiUnattended { get; set; }
      public CustomizationIdentification Identification { get; set; }
      public CustomizationLicenseFilePrintData LicenseFilePrintData { get; set; }
      public CustomizationUserData UserData { get; set; }
   }
   public class CustomizationUnknownIpGenerator : CustomizationIpGenerator { }
   public class CustomizationUserData : DynamicData
   {
      public CustomizationName ComputerName { get; set; }
      public string FullName { get; set; }
      public string OrgName { get; set; }
      public string ProductId { get; set; }
   }
   public class CustomizationVirtualMachineName : CustomizationName { }
   public class CustomizationWinOptions : CustomizationOptions
   {
      public bool ChangeSID { get; set; }
      public bool DeleteAccounts { get; set; }
   }
}
