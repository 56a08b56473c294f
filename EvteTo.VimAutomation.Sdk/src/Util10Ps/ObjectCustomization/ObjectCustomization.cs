/*
 * Lets code add members to PowerShell objects. ElementInfo and this MethodInfo interface, which is
 * not the reflection type of the same name, describe a method's signature. SimpleMethodInfo
 * carries out a call through a delegate. ExtensionMethod wraps one of these methods as a
 * PowerShell method member fixed to one target object. ExtendObject adds or replaces note
 * properties on an object.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.ObjectCustomization
{
   /// <summary>
   /// A parameter or result of a method added to an object.
   /// </summary>
   public interface ElementInfo
   {
      string Type { get; }

      string Name { get; }

      bool Optional { get; }
   }

   /// <summary>
   /// A method added to an object: its signature and how to call it.
   /// </summary>
   public interface MethodInfo
   {
      string Name { get; }

      ElementInfo Output { get; }

      ElementInfo[] Input { get; }

      /// <summary>
      /// obj is the object the method runs on; arguments are the call's arguments.
      /// </summary>
      object Invoke(object obj, params object[] arguments);
   }

   public delegate object MethodInvoker(object obj, object[] arguments);

   /// <summary>
   /// A method whose call is a delegate.
   /// </summary>
   public class SimpleMethodInfo : MethodInfo
   {
      private readonly string _name;
      private readonly ElementInfo _output;
      private readonly ElementInfo[] _input;
      private readonly MethodInvoker _invoker;

      public SimpleMethodInfo(string name, ElementInfo output, ElementInfo[] input, MethodInvoker invoker)
      {
         _name = name;
         _output = output;
         _input = input;
         _invoker = invoker;
      }

      public string Name { get { return _name; } }

      public ElementInfo Output { get { return _output; } }

      public ElementInfo[] Input { get { return _input; } }

      public object Invoke(object obj, params object[] arguments)
      {
         // The delegate receives the argument array as given, with no count or type check against
         // Input.
         return _invoker(obj, arguments);
      }
   }

   /// <summary>
   /// A PowerShell method member that calls a MethodInfo on the object it belongs to.
   /// </summary>
   public class ExtensionMethod : PSMethodInfo
   {
      private readonly object _target;
      private readonly MethodInfo _methodInfo;

      public ExtensionMethod(object target, MethodInfo methodInfo)
      {
         _target = target;
         _methodInfo = methodInfo;
         // The PowerShell member name is taken from the method info.
         SetMemberName(methodInfo.Name);
      }

      protected object Target
      {
         get { return _target; }
      }

      protected MethodInfo MethodInfo
      {
         get { return _methodInfo; }
      }

      public override object Invoke(params object[] arguments)
      {
         // The target is fixed at construction, so the call goes to that object whatever PSObject
         // holds the member.
         return _methodInfo.Invoke(_target, arguments);
      }

      public override Collection<string> OverloadDefinitions
      {
         get
         {
            // Output "string", name "Foo", inputs int a and optional bool b give "string Foo(int
            // a, [bool b])"; a null Output reads "void" and a null Input gives empty parentheses.
            string output = _methodInfo.Output != null ? _methodInfo.Output.Type : "void";
            IEnumerable<string> input = (_methodInfo.Input ?? new ElementInfo[0])
               .Select(e => (e.Optional ? "[" : string.Empty) + e.Type + " " + e.Name + (e.Optional ? "]" : string.Empty));
            return new Collection<string> { string.Format("{0} {1}({2})", output, _methodInfo.Name, string.Join(", ", input)) };
         }
      }

      public override PSMemberTypes MemberType
      {
         // Shown to PowerShell as a script method.
         get { return PSMemberTypes.ScriptMethod; }
      }

      public override string TypeNameOfValue
      {
         // Always reports System.Object as the value type, whatever Output says.
         get { return typeof(object).FullName; }
      }

      public override PSMemberInfo Copy()
      {
         // The copy shares the target and method info.
         return new ExtensionMethod(_target, _methodInfo);
      }
   }

   public static class ObjectCustomizationUtil
   {
      /// <summary>
      /// The object (wrapped in a PSObject) with a note property per entry.
      /// </summary>
      public static PSObject ExtendObject<TValue>(object obj, IDictionary<string, TValue> properties)
      {
         // An existing PSObject is extended in place; any other object is wrapped in a new
         // PSObject.
         PSObject result = obj as PSObject ?? new PSObject(obj);
         // With null properties the object is only wrapped, if needed, and returned.
         if (properties != null)
         {
            foreach (KeyValuePair<string, TValue> property in properties)
            {
               // A property of the same name is removed first, so the new note property replaces
               // it.
               if (result.Properties[property.Key] != null)
               {
                  result.Properties.Remove(property.Key);
               }
               result.Properties.Add(new PSNoteProperty(property.Key, property.Value));
            }
         }
         return result;
      }
   }
}
