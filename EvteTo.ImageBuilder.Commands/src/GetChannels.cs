/*
 * Lists software channels from the depot manager, optionally narrowed to channels of given depots.
 * For each pipeline record, it collects the bound depots' URLs into a channel filter, queries the
 * depot manager reached through IfServer.Instance, and writes one SoftwareChannel per returned
 * spec.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using EvteTo.ImageBuilder.Impl;
using EvteTo.ImageBuilder.Types;

namespace EvteTo.ImageBuilder.Commands {

   [Cmdlet(VerbsCommon.Get, "EsxSoftwareChannel")]
   public class GetChannels : PSCmdlet
   {

      /// <summary>
      /// A list of software depots as specified on the command line
      /// </summary>
      private SoftwareDepot[] depots;

      /// <summary>
      /// ValidateNotNullOrEmpty rejects a null or empty array when bound, so depots is null only
      /// when the parameter is omitted.
      /// </summary>
      [Parameter(Position = 0, Mandatory = false, ValueFromPipeline=true, ValueFromPipelineByPropertyName=true)]
      [ValidateNotNullOrEmpty]
      public SoftwareDepot[] SoftwareDepot
      {
        get { return depots; }
        set { depots = value; }
      }

      protected override void ProcessRecord()
      {
         DepotManager dm = IfServer.Instance.DepotManager;

         ImagefactoryApi.ChannelFilterSpec queryFilter =
            new ImagefactoryApi.ChannelFilterSpec();

         // Set up filter
         if (depots != null)
         {
            // matchDepotUrl is left unset when no depots are bound.
            List<string> depotUrlList = new List<string>();

            foreach (SoftwareDepot depot in depots)
            {
               depotUrlList.Add(depot.DepotUrl);
            }
            queryFilter.matchDepotUrl = depotUrlList.ToArray();
         }

         // Query
         ImagefactoryApi.DepotManagerChannelSpec[] dmChannelSpecs =
            dm.QueryChannels(queryFilter);

         // Convert
         foreach (ImagefactoryApi.DepotManagerChannelSpec dmChannelSpec in dmChannelSpecs)
         {
            // Each spec is wrapped and written to the pipeline individually, not as one array.
            WriteObject(new SoftwareChannel(dmChannelSpec));
         }
      }
   }
}
