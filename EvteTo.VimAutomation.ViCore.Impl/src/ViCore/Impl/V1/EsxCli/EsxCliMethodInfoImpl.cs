/*
 * Describes an EsxCli method by name, with its output and an ordered list of input elements.
 * Invoke turns positional arguments into a name-to-value map. It checks the argument count against
 * the inputs and drops null values for optional inputs. It then runs the call through the target
 * EsxCliElementImpl. When no arguments are given, the map stays null, but every input must then be
 * optional.
 */
using System.Collections.Generic;
using System.Diagnostics;
using EvteTo.VimAutomation.Sdk.Util10Ps.ObjectCustomization;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxCli
{
   #region EsxCli method

   public class EsxCliMethodInfoImpl : Sdk.Util10Ps.ObjectCustomization.MethodInfo
   {
      private readonly string _name;
      private readonly ElementInfo _output;
      /// <summary>
      /// Ordered input descriptors. Invoke matches arguments to them by position, so argument i
      /// fills _input[i].
      /// </summary>
      private readonly ElementInfo[] _input;

   #region Constructors

      public EsxCliMethodInfoImpl(string name, ElementInfo output, ElementInfo[] input)
      {
         _name = name;
         _output = output;
         _input = input;
      }
   #endregion

   #region Public properties

      public string Name
      {
         [DebuggerStepThrough]
         get { return _name; }
      }

      public ElementInfo Output
      {
         [DebuggerStepThrough]
         get { return _output; }
      }

      public ElementInfo[] Input
      {
         [DebuggerStepThrough]
         get { return _input; }
      }

      #endregion

      #region Public methods

      public object Invoke(object obj, params object[] arguments)
      {
         Dictionary<string, object> parameters = null;
         if (arguments != null && arguments.Length > 0)
         {
            // A non-empty argument list with a null _input counts as zero allowed inputs and
            // throws here, so the loop below never reads a null _input.
            if (arguments.Length > (_input == null ? 0 : _input.Length))
            {
               throw ExceptionHelper.NewInvalidArgument(
                  "Client20_EsxCliMethodInfoImpl_Invoke_InvalidArgumentCount", "arguments",
                  new[] { _name, arguments.Length.ToString(), (_input != null) ? _input.Length.ToString() : "0" });
            }
            parameters = new Dictionary<string, object>();
            for (int i = 0; i < arguments.Length; ++i)
            {
               // A null passed for an optional input is left out, while a required input is added
               // even when its value is null. For example, with inputs a (required) and b
               // (optional), the arguments (5, null) produce {a: 5}, and (null, 3) produce {a:
               // null, b: 3}.
               if (_input[i].Optional == false || arguments[i] != null)
               {
                  // Dictionary.Add throws ArgumentException if two inputs share a name.
                  parameters.Add(_input[i].Name, arguments[i]);
               }
            }
         }
         else if (_input != null)
         {
            // Check if there any required arguments
            foreach (ElementInfo element in _input)
            {
               if (element.Optional == false)
               {
                  throw ExceptionHelper.NewInvalidArgument(
                     "Client20_EsxCliMethodInfoImpl_Invoke_InvalidArgumentCount", "arguments",
                     new[] { _name, "0", _input.Length.ToString() });
               }
            }
         }
         // The target must be an EsxCliElementImpl, otherwise the cast throws
         // InvalidCastException. Trailing inputs beyond the arguments passed are neither added nor
         // checked here.
         return ((EsxCliElementImpl)obj).InvokeMethod(_name, parameters);
      }
      #endregion Public methods
   }
   #endregion EsxCli method
}
