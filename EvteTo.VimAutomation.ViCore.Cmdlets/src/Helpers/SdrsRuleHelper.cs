/*
 * Splits advanced options into SDRS VM anti-affinity rules and all other options. For a VM to be
 * relocated, it suggests the other options plus each anti-affinity rule widened to include that
 * VM. Every rule already suggested by this helper instance is recorded under a key built from its
 * sorted VM ids and left out of later suggestions. The instance therefore keeps state between
 * calls, and the order of calls changes the results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Helpers
{
   internal class SdrsRuleHelper
   {
      /// <summary>
      /// These options are not rules. They are returned in every suggestion, whichever VM is
      /// relocated.
      /// </summary>
      private readonly ReadOnlyCollection<AdvancedOption> _advancedOptionListNoVmAa;
      private readonly ReadOnlyCollection<Types.V1.DatastoreManagement.SdrsVMAntiAffinityRule> _vmAaRuleList;
      /// <summary>
      /// Keys are the concatenated, sorted VM Uids of rules already suggested, and the values are
      /// unused. The dictionary grows for the whole life of the helper.
      /// </summary>
      private Dictionary<string, string> _pastVmAaRules = new Dictionary<string, string>();

      public SdrsRuleHelper(IEnumerable<AdvancedOption> advancedOptionList)
      {
         var advancedListNoVmAaList = new List<AdvancedOption>();
         var vmAaRuleList = new List<Types.V1.DatastoreManagement.SdrsVMAntiAffinityRule>();

         if (advancedOptionList != null)
         {
            foreach (AdvancedOption option in advancedOptionList)
            {
               // Null options are dropped and go into neither list.
               if (option != null)
               {
                  var rule = option as Types.V1.DatastoreManagement.SdrsVMAntiAffinityRule;

                  if (rule != null)
                  {
                     vmAaRuleList.Add(rule);
                  }
                  else
                  {
                     advancedListNoVmAaList.Add(option);
                  }
               }
            }
         }

         this._advancedOptionListNoVmAa = advancedListNoVmAaList.AsReadOnly();
         this._vmAaRuleList = vmAaRuleList.AsReadOnly();
      }

      public List<AdvancedOption> SuggestOptionsForVmRelocation(VirtualMachine vm)
      {
         var tentativeVmAaRuleList
             = new List<Types.V1.DatastoreManagement.SdrsVMAntiAffinityRule>(this._vmAaRuleList);

         // The loop works on a copy, so the stored rule list never changes between calls.
         for (int i = 0; i < tentativeVmAaRuleList.Count; i++)
         {
            Types.V1.DatastoreManagement.SdrsVMAntiAffinityRule rule = tentativeVmAaRuleList[i];
            // Only rules that do not yet hold the VM, matched by Uid, get a new rule with the VM
            // added. For example, with VM C, rule {A,B} becomes {A,B,C}, and rule {A,C} stays as
            // it is.
            if (Array.TrueForAll(rule.VM, vmInAa => vmInAa.Uid != vm.Uid))
            {
               List<VirtualMachine> newVMsInAaList = new List<VirtualMachine>(rule.VM);
               newVMsInAaList.Add(vm);
               tentativeVmAaRuleList[i] = new Types.V1.DatastoreManagement.SdrsVMAntiAffinityRule(newVMsInAaList.ToArray());
            }
         }

         var availableAdvancedOptions = new List<AdvancedOption>(this._advancedOptionListNoVmAa);

         foreach (var rule in tentativeVmAaRuleList)
         {
            string ruleString = GetPastAaRuleString(rule);
            // A rule is suggested only once per helper. For example, calling with C twice on rule
            // {A,B} gives {A,B,C} the first time, and only the other options the second time.
            if (!_pastVmAaRules.ContainsKey(ruleString))
            {
               _pastVmAaRules.Add(ruleString, null);  // add to known VM Anti Affinity rules, update _pastVmAaRules
               availableAdvancedOptions.Add(rule);
            }
         }
         return availableAdvancedOptions;
      }

      private string GetPastAaRuleString(Types.V1.DatastoreManagement.SdrsVMAntiAffinityRule rule)
      {
         // The ids are sorted, so the key does not depend on VM order: {B,A} and {A,B} give the
         // same string.
         string[] idList = Array.ConvertAll(rule.VM, vm => vm.Uid);
         var sortedListOfVmIds = new SortedList<string, string>();
         foreach (var id in idList)
         {
            sortedListOfVmIds.Add(id, null);
         }

         var sb = new StringBuilder();
         foreach (var id in sortedListOfVmIds.Keys)
         {
            sb.Append(id);
         }
         return sb.ToString();
      }
   }
}
