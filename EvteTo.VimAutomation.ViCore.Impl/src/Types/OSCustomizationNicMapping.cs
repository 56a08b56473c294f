using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;  
  
namespace EvteTo.VimAutomation.Types  
{  
   /// <summary>  
   /// Describes the IP mapping of a network card  
   /// </summary>  
   public interface OSCustomizationNicMapping : VIObjectCore  
   {  
      /// <summary>  
      /// The ID of the customization specification.  
      /// </summary>  
      string SpecId { get; }  
  
      /// <summary>  
      /// The network adapter MAC address (e.g. "00:11:22:33:44:55") to which this mapping applies.   
      /// </summary>  
      string NetworkAdapterMac { get; }  
  
      /// <summary>  
      /// The position of the network adapter within the customization specification. This value   
      /// can be from 1 to the number of all of the network adapters.   
      /// </summary>  
      int Position { get; }  
  
      /// <summary>  
      /// The IP mode: Full, DHCP or IPv6DHCP.   
      /// </summary>  
      OSCustomizationIPMode IPMode { get; }  
  
      /// <summary>  
      /// The IP address to which the customization specification will be applied.    
      /// </summary>  
      string IPAddress { get; }  
  
      /// <summary>  
      /// The subnet mask that will be applied.  
      /// </summary>  
      string SubnetMask { get; }  
  
      /// <summary>  
      /// The address of the default gateway.  
      /// </summary>  
      string DefaultGateway { get; }  
  
      /// <summary>  
      /// The alternate gateway address.  
      /// </summary>  
      string AlternateGateway { get; }  
   }  
}
