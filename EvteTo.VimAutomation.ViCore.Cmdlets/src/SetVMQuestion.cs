/*
 * Answers pending questions on virtual machines, either with an option the caller names or with
 * each question's own default answer. GetMoListFromCmdletParameter hands the pipeline-bound
 * questions to the base cmdlet as interop objects. DoWork then walks that list, builds a
 * confirmation message, asks ShouldProcess and sends the answer through the question's client VM
 * service. A named option is resolved by GetChosenOption, which matches the caller's text as a
 * wildcard pattern against option IDs first and against labels only when no ID matched. A
 * VimException for one question is written as a non-terminating error, so the remaining questions
 * are still processed.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using Strings = EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings;
using VimSdkHelper = EvteTo.VimAutomation.Sdk.Util10.MoHelper;
using VimSdkHelperPS = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;
using VimInteropHelper = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// With ConfirmImpact High, PowerShell's default confirmation preference makes ShouldProcess
   /// prompt before each answer unless the caller turns confirmation off.
   /// </summary>
   [Cmdlet(VerbsCommon.Set, "VMQuestion", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class SetVMQuestion : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      /// <summary>
      /// DoWork compares ParameterSetName with these two names to decide between answering with the
      /// default option and answering with a resolved option.
      /// </summary>
      private const string PSetDefaultOption = "default";
      private const string PSetOption = "option";
      private bool _default;
      private string _option;
      private VMQuestion[] _vmQuestion;

      [Alias("Question")]
      [Parameter(Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public VMQuestion[] VMQuestion { get { return _vmQuestion; } set { _vmQuestion = value; } }

      [Parameter(Position = 0, Mandatory = true, ParameterSetName = PSetOption)]
      [ValidateNotNullOrEmpty]
      public object Option
      {
         get
         {
            return _option;
         }
         // Only a VMQuestionOption or a string can be bound; either way just a string is kept,
         // which is why DoWork can cast Option to string.
         set
         {
            if(value is VMQuestionOption)
            {
               // An option object is reduced to its Label, so it is later resolved like typed
               // text, as a pattern tried against option IDs before labels.
               _option = ((VMQuestionOption)value).Label;
            }
            else if(value is string || value == null)
            {
               _option = (string)value;
            }
            else
            {
               throw new ParameterBindingException(Strings.Core_SetVmQuestion_Option_set_InvalidType);
            }
         }
      }

      [Parameter(Mandatory = true, ParameterSetName = PSetDefaultOption)]
      [ValidateNotNullOrEmpty]
      [Alias("Default")]
      public SwitchParameter DefaultOption { get { return _default; } set { _default = value; } }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(
         out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName, out bool isServerParameterObnOnly)
      {
         // The questions are passed to the base class as interop objects, and DoWork later
         // receives them back as moList.
         moList = VimSdkHelper.ConvertToVersion<VMQuestionInterop>(VMQuestion).ToArray();
         parameterName = "VMQuestion";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string action;
         VMQuestionOptionInterop chosenOption;

         foreach(VMQuestionInterop vmQuestion in
            VimInteropHelper.DowncastList<VIObjectCoreInterop, VMQuestionInterop>(moList))
         {
            try
            {
               // A question without a default option cannot be answered in the default set;
               // raising here skips it before the message below would dereference the null
               // DefaultOption.
               if(ParameterSetName ==
                  PSetDefaultOption && vmQuestion.DefaultOption == null)
               {
                  throw new VimException("Core_SetVmQuestion_DoWork_NoDefaultOption",
                                         ErrorCategory.InvalidArgument,
                                         String.Format(Strings.Core_SetVmQuestion_DoWork_NoDefaultOption,
                                                       vmQuestion.Text),
                                         VimExceptionSeverity.NonTerminating,
                                         null, null, null, client.ConnectionId);
               }

               // The option is resolved while building the message, so an unmatched or ambiguous
               // label fails before the user is asked to confirm.
               action = String.Format(Strings.Core_SetVmQuestion_DoWork_ActionMessage,
                                      ParameterSetName == PSetOption
                                         ? GetChosenOption(vmQuestion, (string)Option,
                                                           client).Label
                                         : vmQuestion.DefaultOption.Label + " (default answer)",
                                      vmQuestion.Text);

               if(ShouldProcess(action, action, Strings.Core_SetVm_DoWork_ActionCaption))
               {
                  if(ParameterSetName == PSetOption)
                  {
                     // The option is resolved a second time from the same question and text, so it
                     // yields the same choice that the confirmation message showed.
                     chosenOption = GetChosenOption(vmQuestion, (string)Option, client);
                     vmQuestion.Client.VmService.SetVMQuestion(vmQuestion, chosenOption);
                  }
                  else
                  {
                     vmQuestion.Client.VmService.SetVMQuestion(vmQuestion,
                                                               (VMQuestionOptionInterop)vmQuestion.
                                                                  DefaultOption);
                  }
               }
            }
            catch(VimException ex)
            {
               // The error is reported and the loop moves on to the next question.
               _messageHelper.WriteNonTerminatingError(ex);
            }
         }

         // Answers are sent directly through the VM service, so no task list is returned.
         return null;
      }

      /// <summary>
      /// Resolves the caller's text to exactly one option of the question, or throws
      /// InvalidArgument when nothing matches or when more than one option matches in the deciding
      /// pass.
      /// </summary>
      private static VMQuestionOptionInterop GetChosenOption(VMQuestion question, string optionLabel,
                                                             VIAutomation client)
      {
         // The single label becomes a matcher, so wildcards in it apply; for example the pattern
         // "*" matches every option ID.
         var wildcards = VimSdkHelperPS.CreateMatcher(new string[] { optionLabel });
         VMQuestionOptionInterop selectedOption = null;
         bool matched = false;

         VMQuestionOptionInterop option;
         // First try to look up by ID, in case IDs and labels overlap.
         foreach(VMQuestionOption tmp in question.Options)
         {
            option = (VMQuestionOptionInterop)tmp;

            if(VimSdkHelperPS.MatchAny(wildcards, option.OptionId))
            {
               // A second ID match is an error rather than a silent choice; with IDs "0" and "1"
               // the pattern "*" matches both and throws here.
               if(matched)
               {
                  throw new InvalidArgument("Core_SetVmQuestion_GetChosenOption_MoreThanOneOptionMatchedById",
                                            ErrorCategory.InvalidArgument,
                                            String.Format(Strings.Core_SetVmQuestion_GetChosenOption_MoreThanOneOptionMatchedById,
                                                          optionLabel),
                                            VimExceptionSeverity.NonTerminating,
                                            null, null, null, client.ConnectionId);
               }

               selectedOption = option;
               matched = true;
            }
         }

         // The label pass runs only when no ID matched, so matched is still false and the
         // ambiguity check counts label matches alone.
         if(selectedOption == null)
         {
            foreach(VMQuestionOption tmp in question.Options)
            {
               option = (VMQuestionOptionInterop)tmp;
               if(VimSdkHelperPS.MatchAny(wildcards, option.Label))
               {
                  if(matched)
                  {
                     throw new InvalidArgument("Core_SetVmQuestion_GetChosenOption_MoreThanOneOptionMatchedByName",
                                               ErrorCategory.InvalidArgument,
                                               String.Format(Strings.Core_SetVmQuestion_GetChosenOption_MoreThanOneOptionMatchedByName,
                                                             optionLabel),
                                               VimExceptionSeverity.NonTerminating,
                                               null, null, null, client.ConnectionId);
                  }

                  selectedOption = option;
                  matched = true;
               }
            }
         }

         // Reached only when neither IDs nor labels matched the pattern.
         if(selectedOption == null)
         {
            throw new InvalidArgument("Core_SetVmQuestion_GetChosenOption_OptionNotFound",
                                      ErrorCategory.InvalidArgument,
                                      String.Format(Strings.Core_SetVmQuestion_GetChosenOption_OptionNotFound,
                                                    optionLabel),
                                      VimExceptionSeverity.NonTerminating,
                                      null, null, null, client.ConnectionId);
         }

         return selectedOption;
      }
   }
}
