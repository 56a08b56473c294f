/*
 * Help for one parameter: names, help text, the method's full display name, constraints, default
 * and aliases.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxCli
{
	public interface EsxCliParameterHelp
	{
		string  DisplayName { get;}
		string  MethodFullDisplayName { get;}
		string  Name { get;}
		string  Help { get;}
		string []  Constraint { get;}
		string  Default { get;}
		string []  Aliases { get;}

	}
}
