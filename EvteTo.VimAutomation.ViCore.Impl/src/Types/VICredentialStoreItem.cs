namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// An item with Host "*" acts as the fallback for hosts without their own entry.
   /// </summary>
   public interface VICredentialStoreItem
   {
      /// <summary>
      /// The IP(v4,v6) or DNS name of the host.
      /// The "*" (wildcard) character is also supported as a value for the item's Host property.
      /// The item with Host "*" describes the credentials for any host that does not have explicitly defined credentials.
      /// </summary>
      string Host { get; }

      /// <summary>
      /// The username of the credential stored item.
      /// </summary>
      string User { get; }

      /// <summary>
      /// The password of the credential stored item.
      /// </summary>
      string Password { get; }

      /// <summary>
      /// The store file of the credential store item.
      /// </summary>
      string File { get; }
   }
}
