using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking
{
   /// <summary>
   ///    Implementation of the port group port Gui element
   /// </summary>
   public class PortGroupPortImpl : PortGroupPortInterop
   {
      /// <summary>
      ///    port key name
      /// </summary>
      private readonly string _key;

      /// <summary>
      ///    port MAC
      /// </summary>
      private readonly string[] _mac;

      /// <summary>
      ///    port type;
      /// </summary>
      private readonly string _type;
      
      #region Constructors

      /// <summary>
      /// The arguments are stored without checks, and the MAC array is not copied.
      /// </summary>
      internal PortGroupPortImpl(string key, string type, string[] mac)
      {
         _key = key;
         _type = type;
         _mac = mac;
      }

      #endregion
      
      /// <summary>
      ///    Gets the name of the port
      /// </summary>
      public string Key
      {
         get { return _key; }
      }
      
      /// <summary>
      ///    Gets the MAC of the port
      /// </summary>
      public string[] Mac
      {
         get { return _mac; }
      }
      
      /// <summary>
      ///    Gets the type of the port
      /// </summary>
      public string Type
      {
         get { return _type; }
      }

      #region Public methods

      /// <summary>
      ///    Returns the port type
      /// </summary>
      public override string ToString()
      {
         // Can return null when the port was built with a null type.
         return Type;
      }

      #endregion
   }
}
