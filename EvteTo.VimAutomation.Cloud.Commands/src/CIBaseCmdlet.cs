/*
 * Restricts connection dispatch to cloud servers and gives cloud cmdlets a common base, then
 * implements a cmdlet that adds datastores to a provider VDC. CIBaseCmdlet installs CIObnSelector
 * in its constructor, so connections resolved from dispatchable parameters keep only those whose
 * Uid has the "CIServer" RDN key. When no server is given, the default cloud servers are read from
 * the session state. The sealed DoWork turns the connection into a CIClient by connection id and
 * hands it to the subclass DoWork. AddCIDatastore resolves its server from the ProviderVdc
 * argument, asks for confirmation per datastore, and writes the created datastores to the
 * pipeline.
 */
namespace EvteTo.VimAutomation.Cloud.Commands {
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Reflection;
   using EvteTo.VimAutomation.Cloud.Commands.Resources;
   using EvteTo.VimAutomation.Cloud.Commands.Util;
   using EvteTo.VimAutomation.Cloud.Interop.V1;
   using EvteTo.VimAutomation.Cloud.Types.V1;
   using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using cmdlets = EvteTo.VimAutomation.Cloud.Commands.Cmdlets;
   using EvteTo.VimAutomation.Sdk.Util10;

   /// <summary>
   /// Connection selector whose only change to the base is filtering the connections it derives
   /// from dispatchable parameters.
   /// </summary>
   internal class CIObnSelector : ObnSelector {

      private readonly cmdlets.CIBaseCmdlet _cmdlet;

      public CIObnSelector( cmdlets.CIBaseCmdlet cmdlet )
         : base( cmdlet ) {

         _cmdlet = cmdlet;
      }

      protected override List<VIConnection> GetConnectionListFromDispatchableParameters() {
         List<VIConnection> connections = base.GetConnectionListFromDispatchableParameters();
         // A null list from the base is returned unchanged; otherwise FindAll builds a new list,
         // so three connections of which one has a "CIServer" Uid key yield a one-element list.
         return connections == null ? connections : connections.FindAll( connection => DistinguishedName.GetRdnKey( connection.Uid ) == "CIServer" );
      }
   }
}

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets {
   using System;
   using System.Collections.Generic;
   using System.Reflection;
   using EvteTo.VimAutomation.Cloud.Commands.Resources;
   using EvteTo.VimAutomation.Cloud.Commands.Util;
   using EvteTo.VimAutomation.Cloud.Interop.V1;
   using EvteTo.VimAutomation.Cloud.Types.V1;
   using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.Sdk.Util10;

   #region Zero impact

   /// <summary>
   /// Base for cloud cmdlets: subclasses implement the CIClient overload of DoWork and can use the
   /// same-client checks on their arguments.
   /// </summary>
   public abstract class CIBaseCmdlet : BaseCmdlet {

      #region Constructors
      
      /// <summary>
      /// The selector is set at construction so that every later connection lookup for this cmdlet
      /// goes through the cloud filter.
      /// </summary>
      public CIBaseCmdlet() {
          _obnSelector = new CIObnSelector( this );
      }

      #endregion

      #region Abstract Methods

      protected abstract List<TaskInterop> DoWork( CIClient client, List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList );
      #endregion

      #region Overriden methods
      
      protected override List<VIConnection> TryGetDefaultConnectionList() {

         // Default servers come from a PowerShell session variable rather than from cmdlet
         // parameters.
         CIServer[] servers = SessionStateManager.GetDefaultCloudSeversFromPSVariable( SessionState );

         // Both a missing variable and an empty array lead to the not-connected error instead of
         // an empty connection list.
         if ( servers == null || servers.Length == 0 ) {
            MessageHelper.ThrowNotConnectedError();
         }

         return CommonUtil.UpcastList<CIServer, VIConnection>( servers );
      }

      #endregion

      /// <summary>
      /// Sealed so subclasses cannot bypass the client lookup; a null connection is not looked up,
      /// and the subclass then receives a null client.
      /// </summary>
      protected sealed override List<TaskInterop> DoWork( VIConnection connection, List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList ) {
        CIClient client = null;
        if (connection != null) {
            client = CIServiceFactory.CICoreService.ClientManager.GetClientByConnectionId(connection.Id);
        }

        List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> converted = CommonUtil.DowncastList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop, EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>( moList );
        return CommonUtil.UpcastList<TaskInterop, TaskInterop>(DoWork(client, converted));
      }

      public override List<VIConnection> ConnectionListFromParameter {
         get {
            List<VIConnection> connectionList = null;

            // The property is found by the name "Server" through reflection, so a subclass without
            // such a property gets a null list here.
            PropertyInfo property = GetType().GetProperty( "Server" );

            if ( property != null ) {
               object propertyValue = property.GetValue( this, null );
               if ( propertyValue != null && IsVIConnectionParameter( property ) ) {
                  // An array property is copied element by element, while a single value becomes a
                  // one-element list; a Server argument holding two CIServer objects gives a list
                  // of two.
                  connectionList = new List<VIConnection>( property.PropertyType.IsArray ? (VIConnection[])propertyValue : new[] { (VIConnection)propertyValue } );
               }
            }

            return connectionList;
         }
      }

      protected static bool IsVIConnectionParameter( PropertyInfo parameter ) {
         // For array properties the element type is tested, so both CIServer and CIServer[] count
         // as connection parameters.
         Type enclosedType = parameter.PropertyType.IsArray ? parameter.PropertyType.GetElementType() : parameter.PropertyType;
         return typeof( VIConnection ).IsAssignableFrom( enclosedType );
      }

      /// <summary>
      /// The message lists the offending parameter names joined with commas, taken from the
      /// paramNames argument.
      /// </summary>
      protected void AssertSameClient( string[] paramNames, CIClient client, params CIObjectInterop[] objects ) {
         if ( !IsSameClient( client, objects ) ) {
            throw new ArgumentException( string.Format( Strings.Core_CloudBaseCmdlet_AssertSameClient, string.Join( ",", paramNames ) ) );
         }
      }

      protected bool IsSameClient( CIClient client, params CIObjectInterop[] objects ) {
         // Objects are matched by ConnectionId, not by client reference; with no objects
         // TrueForAll returns true, so the assertion passes.
         return Array.TrueForAll( objects, cloudObjectInterop => cloudObjectInterop.Client.ConnectionId == client.ConnectionId );
      }
    }

    #endregion
}

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets {
   using System.Collections.Generic;
   using EvteTo.VimAutomation.Cloud.Commands.Resources;
   using EvteTo.VimAutomation.Cloud.Interop.V1;
   using EvteTo.VimAutomation.Cloud.Types.V1;
   using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using System.Management.Automation;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
   using DM = EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
   using EvteTo.VimAutomation.Sdk.Util10;

    [Cmdlet( VerbsCommon.Add, "CIDatastore", ConfirmImpact = ConfirmImpact.Low, SupportsShouldProcess = true )]
    [OutputType( typeof( CIDatastore ) )]
    public class AddCIDatastore : CIBaseCmdlet {
        [ViParameter(Mandatory = true)]
        [ValidateNotNullOrEmpty]
        [Parameter(ValueFromPipeline = true)]
        public Datastore[] Datastore {
            get;
            set;
        }

        [ViParameter(Mandatory = true)]
        [ObnArgumentTransformation(typeof(ProviderVdc))]
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0)]
        public ProviderVdc ProviderVdc {
            get;
            set;
        }

        [ObnArgumentTransformation(typeof (CIServer),
            Critical = true )]
        [Parameter]
        [ValidateNotNullOrEmpty]
        public CIServer[] Server { get; set; }

        protected override void GetMoListFromCmdletParameter( out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
         out bool isServerParameterObnOnly ) {
            // Use the ProviderVdc parameter passed by the user to determine the Vcloud server
            // on which the operation should be performed
            moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>( new[] { ProviderVdc } );
            parameterName = "ProviderVdc";
            isServerParameterObnOnly = true;
        }

        protected override List<TaskInterop> DoWork( CIClient client, List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList ) {

            var datastoreInterop = new List<DM.DatastoreInterop>();
         
            // Each datastore gets its own ShouldProcess prompt; declined ones are left out of the
            // request while the rest still go ahead.
            foreach(Datastore datastore in Datastore){

               string target = string.Format(Strings.Cloud_AddCIDatastore_DoWork_Target, datastore.Name);
               string action = string.Format(Strings.Cloud_AddCIDatastore_DoWork_Action, datastore.Name, ProviderVdc.Name);

               if ( ShouldProcess( target, action ) ) {
                  datastoreInterop.Add(MoHelper.ConvertToVersion<DM.DatastoreInterop>(datastore));
               }
            }

            // When every datastore was declined, or under -WhatIf, no service call is made and
            // nothing is written.
            if (datastoreInterop.Count > 0) {
                IEnumerable<EvteTo.VimAutomation.Cloud.Interop.V1.CIDatastoreInterop> proxies = 
                    client.DatastoreService.AddCIDatastore(MoHelper.ConvertToVersion<EvteTo.VimAutomation.Cloud.Interop.V1.ProviderVdcInterop>(ProviderVdc), datastoreInterop);
                    
                // Passing true enumerates the result, so each added datastore is written to the
                // pipeline as a separate object.
                WriteObject(proxies, true);            
            }

            // Results are written directly above, so no tasks are returned for the base class to
            // track.
            return null;
        }

    }
}
