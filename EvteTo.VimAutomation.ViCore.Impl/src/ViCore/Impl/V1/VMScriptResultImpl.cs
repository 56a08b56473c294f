using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// The result of a script run in a guest: the VM, the exit code and the script's output.
   /// </summary>
   public class VMScriptResultImpl
   {
      internal VMScriptResultImpl(VirtualMachineInterop vm, int exitCode, string scriptOutput)
      {
         VM = vm;
         ExitCode = exitCode;
         ScriptOutput = scriptOutput;
      }

      public VirtualMachineInterop VM { get; private set; }

      public int ExitCode { get; private set; }

      public string ScriptOutput { get; private set; }

      public override string ToString()
      {
         return ScriptOutput;
      }
   }
}
