/*
 * Base for cloud objects that point at a vSphere object, holding its managed object reference, its
 * vCenter server and the client that created it. Loading is lazy and driven by IsInitialized,
 * which starts true. Subclasses built with partial data clear it and override Initialize to fetch
 * the rest. They then call Initialize(value) to copy these three fields from a freshly built
 * instance.
 */
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
#pragma warning disable 618 // Type or member is obsolete
   internal abstract class CIVSphereObjectReferenceImpl : EvteTo.VimAutomation.Sdk.Util10.VIObjectImpl, CIVSphereObjectReferenceInterop
#pragma warning restore 618 // Type or member is obsolete
   {
      #region Public properties

      public string VSphereMoRef
      {
         [System.Diagnostics.DebuggerStepThrough]
         get
         {
            return _vSphereMoRef;
         }
      }

      public CIVirtualCenterServer VCenterServer
      {
         [System.Diagnostics.DebuggerStepThrough]
         get
         {
            return _vCenterServer;
         }
      }

      #endregion

      #region Protected abstract methods

      /// <summary>
      /// The default does no loading; it only marks the object as initialized.
      /// </summary>
      protected virtual void Initialize()
      {
         if (IsInitialized)
         {
            return;
         }

         IsInitialized = true;
      }

      #endregion

      #region Protected fields

      protected bool IsInitialized
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _isInitialized; }
         [System.Diagnostics.DebuggerStepThrough]
         set { _isInitialized = value; }
      }

      /// <summary>
      /// Starts true so that objects created with complete data never trigger a load.
      /// </summary>
      private bool _isInitialized = true;

      #endregion

      #region Constructors included copy constructor

      /// <summary>
      /// client must not be null, because its ConnectionId is read for the base constructor.
      /// </summary>
      protected CIVSphereObjectReferenceImpl(string id, string name, string distinguishedNameKey, string vSphereMoRef,
         CIVirtualCenterServer vCenterServer, CIClientImpl client)
         : base(id, name, distinguishedNameKey, client.ConnectionId)
      {
         _vSphereMoRef = vSphereMoRef;
         _client = client;
         _vCenterServer = vCenterServer;
      }

      #endregion

      /// <summary>
      /// Copies only the three fields declared in this class; subclasses chain their own copy after
      /// this call.
      /// </summary>
      protected void Initialize(CIVSphereObjectReferenceImpl value)
      {
         CopyData(value);
      }

      private void CopyData(CIVSphereObjectReferenceImpl value)
      {
         _client = value._client;
         _vSphereMoRef = value._vSphereMoRef;
         _vCenterServer = value._vCenterServer;
      }

      CIClient CIObjectCoreInterop.Client
      {
         [System.Diagnostics.DebuggerStepThrough]
         get
         {
            return _client;
         }
      }

      protected CIClientImpl Client
      {
         [System.Diagnostics.DebuggerStepThrough]
         get
         {
            return _client;
         }
      }

      /// <summary>
      /// Casts through object, so T must be a type this instance implements or the cast throws;
      /// IsConvertableTo can answer that beforehand.
      /// </summary>
      T VersionedObjectInterop.ConvertToVersion<T>()
      {
         return (T)(object)this;
      }

      bool VersionedObjectInterop.IsConvertableTo(System.Type toType)
      {
         // True when this instance can be assigned to toType.
         return toType.IsInstanceOfType(this);
      }

      private EvteTo.VimAutomation.Cloud.Types.V1.CIVirtualCenterServer _vCenterServer;
      private CIClientImpl _client;
      private string _vSphereMoRef;
   }
}
