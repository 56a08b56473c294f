/*
 * Help node with names and help text, holding child help nodes recursively and method help
 * entries.
 */
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxCli
{
	public interface EsxCliHelp
	{
		string  DisplayName { get;}
		string  FullDisplayName { get;}
		string  Name { get;}
		string  Help  { get;}
		List<EsxCliHelp> ChildElement  { get;}
		List<EsxCliMethodHelp> Method  { get;}
	}
}
