/*
 * Represents a reference to a vSphere port group by its managed object reference, and fills in the
 * scope type lazily from the cloud query service. The constructor that takes a scope type yields a
 * ready object. The other constructor clears IsInitialized, so the first ScopeType read runs
 * Initialize. Initialize queries port group records whose moref equals VSphereMoRef and builds a
 * complete temporary instance from the single match. It then copies that instance's fields over
 * this one, first through the base copy step and then the local one.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Util10;
using ExternalNetwork = EvteTo.VimAutomation.Cloud.Types.V1.ExternalNetwork;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   internal class CIPortGroupReferenceImpl : CIVSphereObjectReferenceImpl, CIPortGroupReferenceInterop
   {
      /// <summary>
      /// Query field compared against VSphereMoRef; the filter puts this name first, so a moref of
      /// dvportgroup-42 gives the filter moref==dvportgroup-42.
      /// </summary>
      private const string MoRefFieldName = "moref";

      #region Fields

      private string _portGroupType;
      private ExternalNetworkImpl _network;
      private CIPortGroupScopeType _scopeType;

      #endregion

      #region Constructors

      public CIPortGroupReferenceImpl(string id, string name, string vSphereMoRef, CIVirtualCenterServer vCenterServer,
         CIClientImpl client, string portGroupType, ExternalNetworkImpl network, CIPortGroupScopeType scopeType)
         : base(id, name, "CIPortGroupReference", vSphereMoRef, vCenterServer, client)
      {
         _portGroupType = portGroupType;
         _scopeType = scopeType;
         _network = network;
      }

      /// <summary>
      /// Lazy form: the scope type stays at its default until Initialize resolves it from the
      /// query.
      /// </summary>
      public CIPortGroupReferenceImpl(string id, string name, string vSphereMoRef, CIVirtualCenterServer vCenterServer,
         CIClientImpl client, string portGroupType, ExternalNetworkImpl network)
         : base(id, name, "CIPortGroupReference", vSphereMoRef, vCenterServer, client)
      {
         _portGroupType = portGroupType;
         _network = network;
         IsInitialized = false;
      }

      #endregion Constructors

      #region Public properties

      public string PortGroupType
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _portGroupType; }
      }

      public ExternalNetwork Network
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _network; }
      }

      /// <summary>
      /// Only this getter triggers the query; PortGroupType and Network return the constructor
      /// values directly.
      /// </summary>
      public CIPortGroupScopeType ScopeType
      {
         get
         {
            Initialize();
            return _scopeType;
         }
      }
      #endregion

      protected override void Initialize()
      {
         if (IsInitialized)
         {
            return;
         }

         IEnumerable<QueryResultPortgroupRecord> queryResultPortgroupRecords =
            Client.QueryService.GetHrefRecords<QueryResultPortgroupRecord>(
               string.Format("{1}=={0}", VSphereMoRef, MoRefFieldName));

         // Copied into a list so the number of matches can be checked.
         var portgroupRecords = new List<QueryResultPortgroupRecord>(queryResultPortgroupRecords);

         string portgroupType;
         CIPortGroupScopeType portgroupScopeType;

         // We expect a single record here. If we find multiple matches we cannot calrify which one we actually need.
         if (portgroupRecords.Count != 1)
         {
            // Zero matches and several matches both fall back to Unknown scope and keep the port
            // group type given at construction.
            portgroupScopeType = CIPortGroupScopeType.Unknown;
            portgroupType = _portGroupType;
         }
         else
         {
            // A record with no scope type is passed to the converter as -1.
            portgroupScopeType = EnumConvertionUtil.ConvertIntToCloudPortGroupScopeType(portgroupRecords[0].ScopeType ?? -1);
            portgroupType = portgroupRecords[0].PortgroupType;
         }

         // The network is kept from this instance; only the type and scope come from the record.
         CIPortGroupReferenceImpl value = new CIPortGroupReferenceImpl(
            Id, Name, VSphereMoRef, VCenterServer, Client, portgroupType, _network, portgroupScopeType);

         Initialize(value);
         // Set only after copying, so if the query throws, the flag stays false and the next
         // ScopeType read tries again.
         IsInitialized = true;
      }

      protected void Initialize(CIPortGroupReferenceImpl value)
      {
         base.Initialize(value);
         CopyData(value);
      }

      private void CopyData(CIPortGroupReferenceImpl value)
      {
         _portGroupType = value._portGroupType;
         _network = value._network;
         _scopeType = value._scopeType;
      }
   }
}
