/*
 * Wraps the server's license data manager for scripted use. GetInstance asks the connection's
 * license manager for the data manager reference and builds an instance that holds that reference
 * and the connection. Each public query or update converts its arguments from the public reference
 * and license types into the internal web-service types, calls the matching operation on the
 * stored reference, and converts the reply back. Every remote call catches SoapException, traces
 * it, and rethrows it as a VimException whose message falls back to a resource string. Query
 * methods report empty results as null rather than as empty objects or arrays.
 */
using System;
using System.Web.Services.Protocols;
using EvteTo.Vim;

using InternalVimApi = InternalVimApi_51;
using EvteTo.VimAutomation.License.Service;
using EvteTo.VimAutomation.License.Utils;


namespace EvteTo.VimAutomation.License.Types
{
   
   /// <summary>
   /// Instances come only from GetInstance, because the constructor is private. The fields are set
   /// only in the constructor, so each instance stays bound to one connection and one server-side
   /// reference for its whole lifetime.
   /// </summary>
   public class LicenseDataManager : EvteTo.VimAutomation.Sdk.Types.V1.VIObjectCore
   {
      /// <summary>
      /// Connection that supplies the web-service proxy for every remote call and the connection id
      /// used to build the Uid.
      /// </summary>
      private EvteTo.VimAutomation.License.Service.VimConnectivityService _client;
      /// <summary>
      /// Server-side reference returned by QueryLicenseDataManager in GetInstance. It is passed as
      /// the first argument to every remote operation in this class.
      /// </summary>
      private InternalVimApi.ManagedObjectReference _vim50MoRef;
      /// <summary>
      /// Identifier computed once in the constructor and read back through Uid.
      /// </summary>
      private string _uid;

      /// <summary>
      /// Resolves the data manager through the connection's license manager and wraps it. A
      /// SoapException from the lookup becomes a VimException. The constructor is the only place
      /// the returned reference is checked for null, so a null reply surfaces as
      /// ArgumentNullException rather than VimException.
      /// </summary>
      public static LicenseDataManager GetInstance( EvteTo.VimAutomation.License.Service.VimConnectivityService client )
      {
         // Verbose entry trace. The matching exit trace is written only on success, because a
         // failure leaves through the throw in the catch block; every method here follows this
         // pattern.
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] --> {1}.{2}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name );

         InternalVimApi.ManagedObjectReference moRef;
         try
         {
            // client is used here before any null check, so a null client fails at this
            // dereference before the constructor's own check is reached.
            moRef = client.VimWebService.QueryLicenseDataManager( client.VimWebServiceContent.licenseManager );
         }
         catch( SoapException exception )
         {
            // The type, message, stack and fault detail are traced before conversion, so the raw
            // SOAP information stays in the trace even when the rethrown exception's message
            // differs.
            EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "[{0}] An exception of type '{1}' occurred in {2}.{3}\n[Message]: {4}\n[Stack]: {5}\n[Detail]: {6}", System.DateTime.Now, exception.GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, exception.Message, exception.StackTrace, exception.Detail.InnerText );

            // The resource string is used only when the SOAP message is null or empty.
            throw ConvertToVimException( exception, EvteTo.VimAutomation.License.Utils.ResourceHelper.GetString( "Client20_LicenseDataManager_GetInstance_Error" ) );
         }
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] <-- {1}.{2}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name );

         return new LicenseDataManager( client, moRef );
      }

      /// <summary>
      /// Builds the VimException thrown by every catch block. For example, a fault whose Message is
      /// empty gets the supplied resource text as its message, while a non-empty Message is kept
      /// unchanged. Both the server fault taken by VimApiUtil.GetVIServerFault and the original
      /// SoapException are attached, so callers can inspect either.
      /// </summary>
      private static VimException ConvertToVimException( SoapException exception, string defaultMessage )
      {
         string exceptionMessage = exception.Message;
         if( string.IsNullOrEmpty(exceptionMessage) )
         {
            exceptionMessage = defaultMessage;
         }

         return new VimException(
            exceptionMessage,
            VimApiUtil.GetVIServerFault( exception ),
            exception
            );
      }

      /// <summary>
      /// Validates and stores the connection and the reference. It is reached only from
      /// GetInstance.
      /// </summary>
      private LicenseDataManager( EvteTo.VimAutomation.License.Service.VimConnectivityService client, InternalVimApi.ManagedObjectReference moRef )
      {
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] --> {1}.{2}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name );

         // moRef is checked before client, so when both are null the exception names moRef.
         if( moRef == null )
         {
            EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "[{0}] ArgumentNullException thrown in {1}.{2}\n[Param]: {3}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "moRef" );

            throw new System.ArgumentNullException( "moRef" );
         }

         if( client == null )
         {
            EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "[{0}] ArgumentNullException thrown in {1}.{2}\n[Param]: {3}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "client" );

            throw new System.ArgumentNullException( "client" );
         }
         
         _client = client;
         _vim50MoRef = moRef;
         // Only the connection id varies between instances here; the other two arguments are fixed
         // strings.
         _uid = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.AppendRdn( _client.ConnectionId, "LicenseDataManager", "LicenseDataManager" );

         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] <-- {1}.{2}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name );
      }

      /// <summary>
      /// Identifier of this instance, fixed at construction.
      /// </summary>
      public string Uid
      {
         get
         {
            return _uid;
         }
      }

      /// <summary>
      /// Fetches the entity license data list from the server and converts each element. It returns
      /// null, not an empty array, when the server replies with null or with zero entries.
      /// </summary>
      public EntityLicenseData[] QueryEntityLicenseData( )
      {
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] --> {1}.{2}()", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name );

         EntityLicenseData[] localEntityLicenseData;
         try
         {
            // The array overload of ToLocal calls the per-entity ToLocal for each element. That in
            // turn converts the entity reference with ToVim and the license data with the license
            // ToLocal.
            localEntityLicenseData = ToLocal( _client.VimWebService.QueryEntityLicenseData( _vim50MoRef ) );
         }
         catch( SoapException exception )
         {
            EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "[{0}] An exception of type '{1}' occurred in {2}.{3}\n[Message]: {4}\n[Stack]: {5}\n[Detail]: {6}", System.DateTime.Now, exception.GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, exception.Message, exception.StackTrace, exception.Detail.InnerText );

            throw ConvertToVimException( exception, EvteTo.VimAutomation.License.Utils.ResourceHelper.GetString( "Client20_LicenseDataManager_QueryEntityLicenseData_Error" ) );
         }
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] <-- {1}.{2}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name );

         // isEmpty checks only the array length, so a non-empty array is returned as converted,
         // even if some entries have no license keys or are null.
         return (!isEmpty(localEntityLicenseData) ? localEntityLicenseData : null);
      }

      /// <summary>
      /// Reads the license data associated directly with one entity. The third argument, false, is
      /// what separates this from QueryEffectiveLicenseData, which calls the same remote operation
      /// with true. A null entity is rejected before any remote call.
      /// </summary>
      public LicenseData QueryAssociatedLicenseData( ManagedObjectReference entity )
      {
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] --> {1}.{2}(entity={3})", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, entity );

         if( entity == null )
         {
            EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "[{0}] ArgumentNullException thrown in {1}.{2}\n[Param]: {3}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "entity" );

            // Thrown directly rather than as a VimException, because it happens before any remote
            // call.
            throw new ArgumentNullException( "entity" );
         }
         
         LicenseData localLicenseData;
         try
         {
            // entity is converted to the internal reference type by copying its Type and Value.
            localLicenseData = ToLocal( _client.VimWebService.QueryAssociatedLicenseData( _vim50MoRef, ToVim50( entity ), false ) );
         }
         catch( SoapException exception )
         {
            EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "[{0}] An exception of type '{1}' occurred in {2}.{3}\n[Message]: {4}\n[Stack]: {5}\n[Detail]: {6}", System.DateTime.Now, exception.GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, exception.Message, exception.StackTrace, exception.Detail.InnerText );

            throw ConvertToVimException( exception, EvteTo.VimAutomation.License.Utils.ResourceHelper.GetString( "Client20_LicenseDataManager_QueryAssociatedLicenseData_Error" ) );
         }
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] <-- {1}.{2}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name );

         // For example, a reply with an empty key array converts to a LicenseData with a
         // zero-length LicenseKeys. isEmpty returns true for it, so the caller gets null, the same
         // as for a null reply.
         return (!isEmpty(localLicenseData) ? localLicenseData : null);
      }

      /// <summary>
      /// Sends license data for one entity to the server. Only entity is validated. A null
      /// licenseData converts to null and is passed on to the remote operation as such. A
      /// LicenseData whose LicenseKeys is null is sent with licenseKeys left unset.
      /// </summary>
      public void UpdateAssociatedLicenseData( ManagedObjectReference entity, LicenseData licenseData )
      {
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] --> {1}.{2}(entity={3}, licenseData={4})", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, entity, licenseData );

         if( entity == null )
         {
            EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "[{0}] ArgumentNullException thrown in {1}.{2}\n[Param]: {3}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "entity" );

            throw new ArgumentNullException( "entity" );
         }
         
         try
         {
            // Both arguments are converted inside the try block before the remote call, and only
            // SoapException is caught here.
            _client.VimWebService.UpdateAssociatedLicenseData( _vim50MoRef, ToVim50( entity ), ToVim50( licenseData ) );
         }
         catch( SoapException exception )
         {
            EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "[{0}] An exception of type '{1}' occurred in {2}.{3}\n[Message]: {4}\n[Stack]: {5}\n[Detail]: {6}", System.DateTime.Now, exception.GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, exception.Message, exception.StackTrace, exception.Detail.InnerText );

            throw ConvertToVimException( exception, EvteTo.VimAutomation.License.Utils.ResourceHelper.GetString( "Client20_LicenseDataManager_UpdateAssociatedLicenseData_Error" ) );
         }
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] <-- {1}.{2}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name );
      }

      /// <summary>
      /// Asks the server to apply the entity's associated license data. Nothing is returned; apart
      /// from a null entity, a SOAP fault is the only failure this method reports.
      /// </summary>
      public void ApplyAssociatedLicenseData( ManagedObjectReference entity )
      {
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] --> {1}.{2}(entity={3})", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, entity );

         if( entity == null )
         {
            EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "[{0}] ArgumentNullException thrown in {1}.{2}\n[Param]: {3}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "entity" );

            throw new ArgumentNullException( "entity" );
         }
         
         try
         {
            _client.VimWebService.ApplyAssociatedLicenseData( _vim50MoRef, ToVim50( entity ) );
         }
         catch( SoapException exception )
         {
            EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "[{0}] An exception of type '{1}' occurred in {2}.{3}\n[Message]: {4}\n[Stack]: {5}\n[Detail]: {6}", System.DateTime.Now, exception.GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, exception.Message, exception.StackTrace, exception.Detail.InnerText );

            throw ConvertToVimException( exception, EvteTo.VimAutomation.License.Utils.ResourceHelper.GetString( "Client20_LicenseDataManager_ApplyAssociatedLicenseData_Error" ) );
         }
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] <-- {1}.{2}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name );
      }

      /// <summary>
      /// Follows the same flow as QueryAssociatedLicenseData but passes true as the third argument,
      /// and uses its own resource string as the fallback error message.
      /// </summary>
      public LicenseData QueryEffectiveLicenseData( ManagedObjectReference entity )
      {
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] --> {1}.{2}(entity={3})", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, entity );

         if( entity == null )
         {
            EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "[{0}] ArgumentNullException thrown in {1}.{2}\n[Param]: {3}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "entity" );

            throw new ArgumentNullException( "entity" );
         }
         
         LicenseData localLicenseData;
         try
         {
            localLicenseData = ToLocal( _client.VimWebService.QueryAssociatedLicenseData( _vim50MoRef, ToVim50( entity ), true ) );
         }
         catch( SoapException exception )
         {
            EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Error, 0, "[{0}] An exception of type '{1}' occurred in {2}.{3}\n[Message]: {4}\n[Stack]: {5}\n[Detail]: {6}", System.DateTime.Now, exception.GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, exception.Message, exception.StackTrace, exception.Detail.InnerText );

            throw ConvertToVimException( exception, EvteTo.VimAutomation.License.Utils.ResourceHelper.GetString( "Client20_LicenseDataManager_QueryEffectiveLicenseData_Error" ) );
         }
         EvteTo.VimAutomation.License.Utils.VimApiUtil.Trace.TraceEvent( System.Diagnostics.TraceEventType.Verbose, 0, "[{0}] <-- {1}.{2}", System.DateTime.Now, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name );

         return (!isEmpty(localLicenseData) ? localLicenseData : null);
      }

      /// <summary>
      /// Copies the type and value from the public reference type to the internal one. Null maps to
      /// null, so an absent reference passes through unchanged.
      /// </summary>
      private InternalVimApi.ManagedObjectReference ToVim50( ManagedObjectReference moRef )
      {
         if( moRef == null )
         {
            return null;
         }
         InternalVimApi.ManagedObjectReference vim50MoRef = new InternalVimApi.ManagedObjectReference();
         vim50MoRef.type = moRef.Type;
         vim50MoRef.Value = moRef.Value;

         return vim50MoRef;
      }

      /// <summary>
      /// Maps TypeId to key and LicenseKey to value. The matching ToLocal maps them back, so a
      /// round trip keeps both fields.
      /// </summary>
      private InternalVimApi.LicenseDataManagerLicenseKeyEntry ToVim50( LicenseKeyEntry licenseKeyEntry )
      {
         if( licenseKeyEntry == null )
         {
            return null;
         }
         InternalVimApi.LicenseDataManagerLicenseKeyEntry vim50LicenseKeyEntry = new InternalVimApi.LicenseDataManagerLicenseKeyEntry();
         vim50LicenseKeyEntry.key = licenseKeyEntry.TypeId;
         vim50LicenseKeyEntry.value = licenseKeyEntry.LicenseKey;

         return vim50LicenseKeyEntry;
      }

      /// <summary>
      /// Produces an internal object even when LicenseKeys is null. In that case its licenseKeys
      /// stay unset rather than becoming an empty array.
      /// </summary>
      private InternalVimApi.LicenseDataManagerLicenseData ToVim50( LicenseData licenseData )
      {
         if( licenseData == null )
         {
            return null;
         }
         InternalVimApi.LicenseDataManagerLicenseData vim50LicenseData = new InternalVimApi.LicenseDataManagerLicenseData();

         LicenseKeyEntry[] licenseKeys = licenseData.LicenseKeys;
         if( licenseKeys != null )
         {
            // The new array has the same length and order as the source, and a null element
            // converts to a null element.
            InternalVimApi.LicenseDataManagerLicenseKeyEntry[] vim50LicenseKeyEntries = new InternalVimApi.LicenseDataManagerLicenseKeyEntry[licenseKeys.Length];
            for( int i = 0; i < licenseKeys.Length; i++ )
            {
               vim50LicenseKeyEntries[i] = ToVim50( licenseKeys[i] );
            }
            vim50LicenseData.licenseKeys = vim50LicenseKeyEntries;
         }

         return vim50LicenseData;
      }

      /// <summary>
      /// Converts the entity reference, which goes into the internal key field, and its license
      /// data.
      /// </summary>
      private InternalVimApi.LicenseDataManagerEntityLicenseData ToVim50( EntityLicenseData entityLicenseData )
      {
         if( entityLicenseData == null )
         {
            return null;
         }
         InternalVimApi.LicenseDataManagerEntityLicenseData vim50EntityLicenseData = new InternalVimApi.LicenseDataManagerEntityLicenseData();
         vim50EntityLicenseData.key = ToVim50( entityLicenseData.Entity );
         vim50EntityLicenseData.licenseData = ToVim50( entityLicenseData.LicenseData );

         return vim50EntityLicenseData;
      }

      /// <summary>
      /// Reverse of the reference ToVim50: builds the public reference from the internal type and
      /// value.
      /// </summary>
      private EvteTo.Vim.ManagedObjectReference ToVim( InternalVimApi.ManagedObjectReference moRef )
      {
         if( moRef == null )
         {
            return null;
         }
         EvteTo.Vim.ManagedObjectReference vimMoRef = new EvteTo.Vim.ManagedObjectReference();
         vimMoRef.Type = moRef.type;
         vimMoRef.Value = moRef.Value;

         return vimMoRef;
      }

      /// <summary>
      /// Reverse of the key-entry ToVim50: key becomes TypeId and value becomes LicenseKey.
      /// </summary>
      private LicenseKeyEntry ToLocal( InternalVimApi.LicenseDataManagerLicenseKeyEntry licenseKeyEntry )
      {
         if( licenseKeyEntry == null )
         {
            return null;
         }
         LicenseKeyEntry localLicenseKeyEntry = new LicenseKeyEntry();
         localLicenseKeyEntry.TypeId = licenseKeyEntry.key;
         localLicenseKeyEntry.LicenseKey = licenseKeyEntry.value;

         return localLicenseKeyEntry;
      }

      /// <summary>
      /// Mirror of the license ToVim50. A null key array stays null on the local object, while a
      /// zero-length array becomes a zero-length local array; isEmpty treats both as empty.
      /// </summary>
      private LicenseData ToLocal( InternalVimApi.LicenseDataManagerLicenseData licenseData )
      {
         if( licenseData == null )
         {
            return null;
         }
         LicenseData localLicenseData = new LicenseData();

         InternalVimApi.LicenseDataManagerLicenseKeyEntry[] licenseKeys = licenseData.licenseKeys;
         if( licenseKeys != null )
         {
            LicenseKeyEntry[] localLicenseKeyEntries = new LicenseKeyEntry[licenseKeys.Length];
            for( int i = 0; i < licenseKeys.Length; i++ )
            {
               localLicenseKeyEntries[i] = ToLocal( licenseKeys[i] );
            }
            localLicenseData.LicenseKeys = localLicenseKeyEntries;
         }

         return localLicenseData;
      }

      /// <summary>
      /// The internal key field holds the entity reference, which is converted with ToVim; the
      /// license data is converted with the license ToLocal.
      /// </summary>
      private EntityLicenseData ToLocal( InternalVimApi.LicenseDataManagerEntityLicenseData entityLicenseData )
      {
         if( entityLicenseData == null )
         {
            return null;
         }
         EntityLicenseData localEntityLicenseData = new EntityLicenseData();
         localEntityLicenseData.Entity = ToVim( entityLicenseData.key );
         localEntityLicenseData.LicenseData = ToLocal( entityLicenseData.licenseData );

         return localEntityLicenseData;
      }

      /// <summary>
      /// Null in gives null out. Otherwise the result is an array of the same length, converted
      /// element by element in order.
      /// </summary>
      private EntityLicenseData[] ToLocal( InternalVimApi.LicenseDataManagerEntityLicenseData[] entityLicenseDataArray )
      {
         if( entityLicenseDataArray == null )
         {
            return null;
         }
         EntityLicenseData[] localEntityLicenseDataArray = new EntityLicenseData[entityLicenseDataArray.Length];
         for( int i = 0; i < entityLicenseDataArray.Length; i++ )
         {
            localEntityLicenseDataArray[i] = ToLocal( entityLicenseDataArray[i] );
         }
         return localEntityLicenseDataArray;
      }

      /// <summary>
      /// Treats null data, a null key array and a zero-length key array all as empty. The query
      /// methods turn that into a null result.
      /// </summary>
      private bool isEmpty( LicenseData licenseData )
      {
         if( licenseData == null )
         {
            return true;
         }

         if( (licenseData.LicenseKeys == null) || (licenseData.LicenseKeys.Length == 0) )
         {
            return true;
         }

         return false;
      }

      /// <summary>
      /// Empty means null or zero length; the elements themselves are not examined.
      /// </summary>
      private bool isEmpty( EntityLicenseData[] entityLicenseData )
      {
         if( (entityLicenseData == null) || (entityLicenseData.Length == 0) )
         {
            return true;
         }
         
         return false;
      }
   }

}
