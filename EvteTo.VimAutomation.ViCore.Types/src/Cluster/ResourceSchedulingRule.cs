/*
 * Declares the three kinds of scheduling rule, plus a read-only rule contract with enabled,
 * mandatory and rule-kind values.
 */
using System;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Cluster
{
	public enum ResourceSchedulingRuleType
	{
		VMAntiAffinity,
		VMAffinity,
		VMHostAffinity
	};

	public interface ResourceSchedulingRule : ExtensionData , NamedObject
	{
		bool Enabled { get; }

		bool Mandatory { get; }

		ResourceSchedulingRuleType Type { get; }
	}
}
