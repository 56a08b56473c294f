/*
 * Holds one trap destination, made of a community string, a host name and a port, which is fixed
 * at construction and exposed through the interop interface. Its identifier sits under the local
 * root distinguished name rather than under a connection, and it has no client to return.
 */
using System;
using System.Linq;
using System.Text;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{
   public class TrapTargetImpl : VersionedObjectImpl, TrapTargetInterop
   {
      #region Private members
      
      private readonly string _community;
      private readonly string _hostName;
      private readonly int _port;
      
      #endregion
      
      #region Public properties
      
      public string Community { get { return _community; } }
      public string HostName { get { return _hostName; } }
      public int Port { get { return _port; } }
      
      #endregion
      
      #region Constructors
      
      /// <summary>
      /// No values are checked, so null or out-of-range arguments are stored exactly as given.
      /// </summary>
      internal TrapTargetImpl(string community, string hostName, int port) 
      {
         _community = community;
         _hostName = hostName;
         _port = port;
      }
      
      #endregion

      #region VIObjectCoreImpl Members
      public string Uid
      {
         get
         {
            var sb = new StringBuilder();
            sb.Append(_hostName).Append(":").Append(_port);

            var dn = DistinguishedName.AppendRdn(DistinguishedName.LocalRootDn,
               "TrapTarget", sb.ToString());
            return dn;
         }
      }

      public VIAutomation Client
      {
         get
         {
            // Any caller that asks this object for its connection gets an exception instead of a
            // client.
            throw new NotSupportedException();
         }
      }

      #endregion

      public override string ToString()
      {
         return String.Format("{0}:{1}-{2}", HostName, Port, Community); 
      }
   }
}
