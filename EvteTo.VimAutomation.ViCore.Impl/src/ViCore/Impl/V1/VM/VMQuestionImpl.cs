/*
 * Wraps one pending question that a virtual machine's server reports, built from its
 * VirtualMachineQuestionInfo. The constructor gives the question a nested uid and turns each
 * server choice into a VMQuestionOptionImpl that points back to this question. It also picks the
 * default option by its index. The VM object itself is only fetched from the inventory service on
 * first access, then cached.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Util10;
using DistinguishedName = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VM
{
   using Interop.V1.Inventory;
   using Types.V1.Inventory;

   public class VMQuestionImpl : VersionedObjectImpl, VMQuestionInterop, Client20.VMQuestionImpl
   {
      #region Fields

      private readonly string _uid;
      private readonly string _vmId;
      private readonly string _questionId;
      private readonly string _text;
      private readonly VMQuestionOption[] _options;
      private readonly VMQuestionOption _defaultOption;
      private readonly VIAutomation _client;
      /// <summary>
      /// Not readonly: stays null until the VM property first asks for it.
      /// </summary>
      private VirtualMachine _vm;
      private readonly EvteTo.Vim.VirtualMachineQuestionInfo _extensionData;

      #endregion

      internal VMQuestionImpl(VIAutomation client, string vmId, EvteTo.Vim.VirtualMachineQuestionInfo questionInfo)
      {
         _client = client;
         // Appending the VM and then the question yields a uid that nests the question under its
         // VM under the connection.
         string connectionId = DistinguishedName.AppendRdn(client.ConnectionId, "VirtualMachine", vmId);
         _uid = DistinguishedName.AppendRdn(connectionId, "VMQuestion", questionInfo.Id);
         _vmId = vmId;
         _questionId = questionInfo.Id;
         _text = questionInfo.Text;
         List<VMQuestionOption> options = new List<VMQuestionOption>();
         // Choices are added in the server's order, so a position in _options matches the server's
         // index, which DefaultIndex below relies on.
         foreach(var choice in questionInfo.Choice.ChoiceInfo)
         {
            // Passes this question to each option, so every option can reach back to the question
            // that owns it.
            options.Add(new VMQuestionOptionImpl(this, _questionId, choice.Key, choice.Label, choice.Summary));
         }
         _options = options.ToArray();
         // With no default index, DefaultOption stays null; with three choices and DefaultIndex 2
         // it is the third option.
         if (questionInfo.Choice.DefaultIndex != null)
         {
            _defaultOption = _options[questionInfo.Choice.DefaultIndex.Value];
         }
         _extensionData = questionInfo;
      }

      public string VMId
      {
         get { return _vmId; }
      }

      public VirtualMachine VM
      {
         get
         {
            // The first read does the lookup, and later reads return the cached object without a
            // server call.
            if (_vm == null)
            {
               InitializeVM();
            }
            return _vm;
         }
      }

      private void InitializeVM()
      {
         _vm = _client.InventoryService.GetVM(new string[] { _vmId }, null, null, null, true, null, null)[0];
      }

      public string QuestionId
      {
         get { return _questionId; }
      }

      public string Text
      {
         get { return _text; }
      }

      public VMQuestionOption[] Options
      {
         get { return _options; }
      }

      public VMQuestionOption DefaultOption
      {
         get { return _defaultOption; }
      }

      /// <summary>
      /// Explicit, so Client is reachable only through the VIObjectCoreInterop interface.
      /// </summary>
      VIAutomation VIObjectCoreInterop.Client
      {
         get { return _client; }
      }

      public string Uid
      {
         get { return _uid; }
      }

      public object ExtensionData { get { return _extensionData; } }

      #region ExtensionData management

      /// <summary>
      /// Empty, as is UnlockUpdates: the stored question info is readonly and nothing here changes
      /// it.
      /// </summary>
      void ExtensionData.LockUpdates()
      {
      }

      void ExtensionData.UnlockUpdates()
      {
      }

      #endregion

      public override string ToString()
      {
          return Text;
      }
   }
}
