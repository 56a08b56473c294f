/*
 * Help entry for one method: names, help text, return and parameter help, plus an untyped hints
 * dictionary.
 */
using System.Collections;

namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxCli
{
	public interface EsxCliMethodHelp
	{

	    string DisplayName { get; }
		string  FullDisplayName { get;}
		string  Name { get;}
		string  Help { get;}
		EsxCliParameterHelp  Ret { get;}
		EsxCliParameterHelp []  Param { get;}
		IDictionary  Hints { get;}
	}
}
