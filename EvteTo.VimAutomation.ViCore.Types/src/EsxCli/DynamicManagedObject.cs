using System;
using System.Collections;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxCli
{
   	/// <summary>
   	/// A managed object whose operations are looked up by name at run time rather than bound at
   	/// compile time.
   	/// </summary>
   	public interface DynamicManagedObject
    {
	     /// <summary>
	     /// Return the MOR id of the dynamic object.
	     /// </summary>
	     /// <value>
	     /// The id.
	     /// </value>
	     string Id { get;}

	     /// <summary>
	     /// Invoke an operation on the managed object.
	     /// </summary>
	     /// <param name="name">
	     /// The operation name.
	     /// </param>
	     /// <param name="parameters">
	     /// list of parameters.
	     /// </param>
	     /// <returns>
	     /// Return the operation result.
	     /// </returns>
	     Object InvokeOperation(String name, IDictionary parameters);
    }
}
