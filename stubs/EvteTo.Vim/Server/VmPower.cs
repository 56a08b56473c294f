// Stand-in for the Vim server (in-process): the pending question of a virtual machine whose files moved, written from the callers in this project (Start-VM, Get-VMQuestion, Set-VMQuestion).
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>The .vmx path each VM was last powered on from.</summary>
      private readonly Dictionary<ManagedObjectReference, string> _poweredOnFrom = new Dictionary<ManagedObjectReference, string>();

      private int _nextQuestion = 1;

      /// <summary>At power-on: a VM whose .vmx path differs from the one it was last powered on from asks whether it was moved or copied.</summary>
      private void AskIfMoved(VirtualMachine vm)
      {
         var path = (string)Val(vm.Config, "files.vmPathName");
         string last;
         if (_poweredOnFrom.TryGetValue(vm.MoRef, out last) && !string.Equals(last, path, StringComparison.OrdinalIgnoreCase))
         {
            var choices = new[] { Make<ElementDescription>("key", "0", "label", "Cancel", "summary", "Cancel"), Make<ElementDescription>("key", "1", "label", "I moved it", "summary", "I moved it"), Make<ElementDescription>("key", "2", "label", "I copied it", "summary", "I copied it") };
            vm.Runtime.Question = Make<VirtualMachineQuestionInfo>("id", "_vmx" + _nextQuestion++, "text", "This virtual machine might have been moved or copied. Did you move it or copy it?",
               "choice", Make<ChoiceOption>("choiceInfo", choices, "defaultIndex", 2));
         }
         _poweredOnFrom[vm.MoRef] = path;
      }

      /// <summary>The answer's effect: "I copied it" gives the VM a new uuid, "Cancel" powers it off, "I moved it" keeps it as it is.</summary>
      private void Answer(VirtualMachine vm, string answerChoice)
      {
         var choice = vm.Runtime.Question.Choice.ChoiceInfo.FirstOrDefault(c => c.Key == answerChoice);
         if (choice == null) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "answerChoice"), "The answer " + answerChoice + " is not a choice of the question.");
         vm.Runtime.Question = null;
         if (choice.Key == "2") Set(vm.Config, "uuid", Guid.NewGuid().ToString());
         if (choice.Key == "0") VirtualMachine_PowerOffVM(vm);
         RefreshVm(vm);
      }
   }
}
