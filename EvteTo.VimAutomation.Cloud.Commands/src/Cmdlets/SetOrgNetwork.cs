/*
 * Updates existing organization networks. GetMoListFromCmdletParameter turns the OrgNetwork
 * argument into the list of objects to process. DoWork then asks for confirmation for each
 * network, calls the organization network service's update with the new settings, and collects the
 * returned tasks. Description, DnsSuffix and StaticIPPool each have a flag that their setter
 * raises. DoWork uses these flags to tell an omitted parameter apart from one explicitly set to
 * null. A CIException on one network goes to the error service, and the loop moves on to the next
 * network.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management.Automation;
using System.Net;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   /// <summary>
   /// SupportsShouldProcess turns on -WhatIf and -Confirm, and DoWork honours them through
   /// ShouldProcess.
   /// </summary>
   [Cmdlet(VerbsCommon.Set, "OrgNetwork", SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.Medium)]
   [OutputType(typeof(OrgNetwork))]
   public class SetOrgNetwork : CIBaseCmdlet
   {
      #region Cmdlet Parameters
      /// <summary>
      /// OrgNetwork to update.
      /// </summary>
      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(OrgNetwork))]
      public OrgNetwork[] OrgNetwork { get; set; }

      /// <summary>
      /// Updated name of the OrgNetwork.
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public string Name { get; set; }

      /// <summary>
      /// Description field of the OrgNetwork.
      /// </summary>
      [Parameter]
      public string Description
      {
         [DebuggerStepThrough]
         get { return _description; }
         [DebuggerStepThrough]
         set
         {
            // The flag is raised even when the bound value is null, so an explicit -Description
            // $null still counts as given.
            _description = value;
            _descriptionSpecified = true;
         }
      }
      private string _description;
      private bool _descriptionSpecified;

      /// <summary>
      /// Primary DNS address.
      /// </summary>
      [Parameter]
      public IPAddress PrimaryDns
      {
         [DebuggerStepThrough]
         get { return _primaryDns; }
         [DebuggerStepThrough]
         set { _primaryDns = value; }
      }

      /// <summary>
      /// When PrimaryDns is not given, DoWork passes IPAddress.None rather than null.
      /// </summary>
      private IPAddress _primaryDns = IPAddress.None;

      /// <summary>
      /// Secondary DNS address.
      /// </summary>
      [Parameter]
      public IPAddress SecondaryDns
      {
         [DebuggerStepThrough]
         get { return _secondaryDns; }
         [DebuggerStepThrough]
         set { _secondaryDns = value; }
      }

      private IPAddress _secondaryDns = IPAddress.None;

      /// <summary>
      /// DNS suffix.
      /// </summary>
      [Parameter]
      public string DnsSuffix
      {
         [DebuggerStepThrough]
         get { return _dnsSuffix; }
         [DebuggerStepThrough]
         set
         {
            _dnsSuffix = value;
            // The flag lets DoWork send an empty string for an explicit null suffix, and null when
            // the parameter was omitted.
            _dnsSuffixSpecified = true;
         }
      }
      private string _dnsSuffix;
      private bool _dnsSuffixSpecified;
      
      /// <summary>
      /// List of static IP pool.
      /// </summary>
      [Parameter]
      public IPRangeList StaticIPPool
      {
         [DebuggerStepThrough]
         get { return _staticIPPool; }
         [DebuggerStepThrough]
         set
         {
            _staticIPPool = value;
            // Setting the pool to null still raises the flag, so DoWork passes a new empty
            // IPRangeList instead of null.
            _staticIPPoolSpecified = true;
         }
      }
      private IPRangeList _staticIPPool;
      private bool _staticIPPoolSpecified;

      /// <summary>
      /// CIServer to run the cmdlet against.
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server { get; set; }
      #endregion

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, 
         out bool isServerParameterObnOnly)
      {
         // Each OrgNetwork argument becomes one entry that DoWork casts back to OrgNetworkInterop.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(this.OrgNetwork);
         parameterName = "OrgNetwork";
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Do the actual work.
      /// </summary>
      /// <param name="client"></param>
      /// <param name="moList"></param>
      /// <returns></returns>
      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         List<TaskInterop> result = new List<TaskInterop>();
         foreach (OrgNetworkInterop orgNetwork in moList)
         {
            string actionMessage = Strings.Cloud_SetOrgNetwork_DoWork_ActionMessage;
            // Each network is confirmed on its own, by name, so declining one skips only that
            // network.
            if (ShouldProcess(orgNetwork.Name, actionMessage))
            {
               try
               {
                  // For example, if -Description is omitted, null is passed; if it is given as
                  // $null, String.Empty is passed; if it is given as "x", "x" is passed. Name is
                  // passed exactly as bound.
                  result.Add(client.OrganizationNetworkService.UpdateOrgNetwork(orgNetwork, Name, 
                     !_descriptionSpecified ? null : Description ?? String.Empty, 
                     !_dnsSuffixSpecified ? null : DnsSuffix ?? String.Empty,
                     _primaryDns, _secondaryDns,
                     !_staticIPPoolSpecified ? null : StaticIPPool ?? new IPRangeList()));
               }
               catch (CIException ex)
               {
                  // The failed network adds no task to the result, and the loop continues with the
                  // next network.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
               }
            }
         }
         // The list may be empty, for example when every network was declined or every update
         // failed.
         return result;
      }
   }
}
