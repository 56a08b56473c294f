/*
 * Applies cluster DRS recommendations passed as a parameter or through the pipeline, one at a
 * time. GetMoListFromCmdletParameter converts the recommendation array into core interop objects,
 * and DoWork walks the list it receives, asks for confirmation on each recommendation and calls
 * the compute resource service to apply it. Each apply returns a task, and DoWork collects these
 * tasks. A failure on one recommendation is written as a non-terminating error so the remaining
 * ones are still processed.
 */
using System;
using System.Collections.Generic;

using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
	/// This Cmdlet is responsible for applying DRS recommendations.
	/// </summary>
	///
	[Cmdlet("Apply", "DrsRecommendation", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
	public class ApplyDrsRecommendation : BaseCmdlet
	{
		#region Cmdlet parameters

		private DrsRecommendation[] _drsRecommendation;
		[Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
		[ValidateNotNullOrEmpty]
		[Alias("Recommendation")]
		public DrsRecommendation[] DrsRecommendation
		{
			get { return _drsRecommendation; }
			set { _drsRecommendation = value; }
		}


        private bool _runAsync;
        [Parameter]
        public SwitchParameter RunAsync
        {
            get { return _runAsync; }
            set { _runAsync = value; }
        }
        /// <summary>
        /// Exposes the RunAsync switch, and DoWork passes this value to every apply call.
        /// </summary>
        protected override bool ShouldRunAsync
        {
            get { return _runAsync; }
        }
        #endregion

        #region AffectedObjectTypes
        protected override Type[] AffectedObjectTypes
        {
            get
            {
                return null;
            }
        }
		#endregion

		#region Helping methods

		protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
		{
			parameterName = "DrsRecommendation";
			// The parameter name returned alongside identifies which cmdlet parameter these
			// converted objects came from.
			moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_drsRecommendation).ToArray();
			isServerParameterObnOnly = false;
		}

		protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
		{
			List<TaskInterop> tasks = new List<TaskInterop>();
			string actionName = Strings.Core_ApplyDrsRecommendation_DoWork_ActionCaption;
			string actionMessage;
			// Each element is cast to DrsRecommendationInterop, so an element of another type
			// throws InvalidCastException.
			foreach (DrsRecommendationInterop item in moList)
			{
				actionMessage = string.Format(Strings.Core_ApplyDrsRecommendation_DoWork_ActionMessage, item.Recommendation);
				// With ConfirmImpact.High, PowerShell prompts here under the default confirmation
				// preference, and a declined recommendation adds no task.
				if (ShouldProcess(actionMessage, actionMessage, actionName))
				{
					try
					{
						tasks.Add(client.ComputeResourceService.ApplyDrsRecommendation(item, ShouldRunAsync));
						continue;
					}
					catch (VimException vimException)
					{
						// VIM faults are reported as non-terminating errors and the loop moves on
						// to the next recommendation.
						_messageHelper.WriteNonTerminatingError(vimException);
						continue;
					}
                    catch (Exception exception)
                    {
                        //fallback for non-vim exceptions - should not occur but still possible
                        //for some cases we need connection related info
                        MessageHelper.WriteNonTerminatingError(exception, client.ConnectionId);
                        continue;
                    }
				}
			}
			// Holds only the tasks from successful applies, and is empty when every item was
			// declined or failed.
			return tasks;
		}

		#endregion
	}
}
