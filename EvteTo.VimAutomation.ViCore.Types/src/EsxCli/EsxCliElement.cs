using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxCli
{
	/// <summary>
	/// A module or namespace node in the host command-line tree that can describe itself through
	/// help.
	/// </summary>
	public interface EsxCliElement : EvteTo.VimAutomation.Sdk.Types.V1.VIObjectCore
	{
		/// <summary>
		/// The id of the element.
		/// </summary>
		string Id { get;}

		/// <summary>
		/// The name of the element.
		/// </summary>
		string Name { get;}

		/// <summary>
		/// The full name of the element.
		/// </summary>
		string FullName { get;}

		/// <summary>
		/// Returns a list of esxcli submodule help for the module.
		/// </summary>
		/// <returns>
		/// Returns the help of child modules for a module.
		/// </returns>
		EsxCliHelp help(); 

		/// <summary>
		/// method help info
		/// </summary>
		/// <param name="methodName">
		/// Name of the method.
		/// </param>
		/// <returns>
		/// Retunrns the help information for a method.
		/// </returns>
		EsxCliMethodHelp help(string methodName);
	}
}
