namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Alternative username/password for a server.
   /// </summary>
   public interface VICredentialStoreItem
   {
      /// <summary>
      /// Gets host for the VI Credential Store Item.
      /// </summary>
      /// <value>The host.</value>
      string Host { get; }

      /// <summary>
      /// Gets username for the VI Credential Store Item.
      /// </summary>
      /// <value>The user.</value>
      string User { get; }

      /// <summary>
      /// Gets password for the VI Credential Store Item.
      /// </summary>
      /// <value>The password.</value>
      string Password { get; }

      /// <summary>
      /// Gets file for the VI Credential Store Item.
      /// </summary>
      /// <value>The file.</value>
      string File { get; }
   }
}
