/*
 * Base class for cmdlets that get virtual devices from virtual machines, templates or snapshots.
 * It declares the shared VM, Template, Snapshot, Name, Id and Server parameters, and turns the
 * first three into the object list. When none of those was given, it throws a client-side error.
 * Subclasses extend the object list and the required-parameter text through virtual methods. At
 * the end of processing, it reports each non-wildcard Id that matched no device in the output
 * cache, then has the output helper report unmatched names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   public abstract class VirtualDeviceGetter : BaseCmdlet
   {
      #region Constants

      /// <summary>
      /// Name of the parameter set that VM, Template, Snapshot and Name belong to.
      /// </summary>
      private const string VIRTUAL_DEVICE_GETTER = "VirtualDeviceGetter";

      #endregion

      private VirtualMachine[] _vms;
      private Template[] _templates;
      private Snapshot[] _snapshots;
      private string[] _names;
      private string[] _id;
      private VIServer[] _server;

      protected VirtualDeviceGetter()
      {
         // Runs in the constructor, so every derived cmdlet has this set before any parameter is
         // bound.
         this._uidDispatchHelper.SimplifyIds = false;
      }

      /// <summary>
      /// VM, Template and Snapshot are all optional, but at least one must be supplied, or a
      /// subclass must add targets, or GetMoListFromCmdletParameter throws.
      /// </summary>
      [Parameter(Mandatory = false, Position = 0, ValueFromPipeline = true, ParameterSetName = VIRTUAL_DEVICE_GETTER)]
      [ValidateNotNull]
      [ObnArgumentTransformation(typeof(VirtualMachine))]
      public VirtualMachine[] VM
      {
         get { return _vms; }
         set { _vms = value; }
      }

      [Parameter(Mandatory = false, Position = 1, ValueFromPipeline = true, ParameterSetName = VIRTUAL_DEVICE_GETTER)]
      [ValidateNotNull]
      [ObnArgumentTransformation(typeof(Template))]
      public Template[] Template
      {
         get { return _templates; }
         set { _templates = value; }
      }

      [Parameter(Mandatory = false, Position = 2, ValueFromPipeline = true, ParameterSetName = VIRTUAL_DEVICE_GETTER)]
      [ValidateNotNull]
      public Snapshot[] Snapshot
      {
         get { return _snapshots; }
         set { _snapshots = value; }
      }

      [Parameter]
      [ValidateNotNullOrEmpty]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }

      [Parameter(Mandatory = false, ParameterSetName = VIRTUAL_DEVICE_GETTER)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         get { return _names; }
         set { _names = value; }
      }

      /// <summary>
      /// Server is declared here; this class's own methods do not read it.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      /// <summary>
      /// Throws an InvalidArgument error listing GetMandatoryParameterList when no target was
      /// given.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         List<VIObjectCoreInterop> moListTemp = this.GetDispachableMoList();
         if (moListTemp.Count == 0)
         {
            throw ExceptionHelper.CreateClientSideException("Core_VirtualDeviceGetter_GetMoListFromCmdletParameter_InsufficientParameters", ErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, null, this.GetMandatoryParameterList());
         }

         moList = moListTemp.ToArray();
         parameterName = "virtual device";
         isServerParameterObnOnly = true;
      }

      protected override System.Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Appends VMs, then templates, then snapshots without removing duplicates; GetScsiController
      /// overrides the list handling and calls this method first.
      /// </summary>
      protected virtual List<VIObjectCoreInterop> GetDispachableMoList()
      {
         List<VIObjectCoreInterop> moListTemp = new List<VIObjectCoreInterop>();
         if (_vms != null)
         {
            moListTemp.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vms));
         }

         if (_templates != null)
         {
            moListTemp.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(_templates));
         }

         if (_snapshots != null)
         {
            moListTemp.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(_snapshots));
         }

         return moListTemp;
      }

      /// <summary>
      /// Used as the text of the insufficient-parameters error; subclasses may prepend their own
      /// inputs.
      /// </summary>
      protected virtual string GetMandatoryParameterList()
      {
         return "VirtualMachine, Template or Snapshot";
      }

      protected override void EndProcessingErrorHandled()
      {
         if (!CommonUtil.IsEmpty(Id))
         {
            foreach (var id in Id)
            {
               // Ids with wildcards are skipped, so a pattern that matches nothing raises no
               // error.
               if (!WildcardPattern.ContainsWildcardCharacters(id))
               {
                  List<WildcardPattern> idMatcher = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.CreateMatcher(new[] { id });
                  var found = false;

                  // Each cached output value must be a VirtualDeviceInterop; an Id counts as found
                  // if it matches either the device's Id or its Uid.
                  foreach (VirtualDeviceInterop device in _outputHelper.OutputCache.Values)
                  {
                     if (EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(idMatcher, device.Id) || EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(idMatcher, device.Uid))
                     {
                        found = true;
                        break;
                     }
                  }

                  if (!found)
                  {
                     // The noun is set only when the class has exactly one Cmdlet attribute with
                     // the Get verb; otherwise the error gets a null noun, for example
                     // "ScsiController" for GetScsiController.
                     var attr = this.GetType().GetCustomAttributes(typeof(CmdletAttribute), false);
                     string noun = null;

                     if (attr.Length == 1)
                     {
                        var cmdletAttr = (CmdletAttribute) attr[0];
                        if (cmdletAttr.VerbName == VerbsCommon.Get)
                        {
                           noun = cmdletAttr.NounName;
                        }
                     }

                     // Written as non-terminating, so each missing Id gets its own ObjectNotFound
                     // error.
                     MessageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException("Core_VirtualDeviceGetter_EndProcessingErrorHandled", ErrorCategory.ObjectNotFound, null, null, typeof(VimException), ResourceHelper.ResourceService, null, noun, "Id", id));
                  }
               }
            }
         }

         // Unmatched Name values are reported through the output helper.
         _outputHelper.ReportErrorIfNotFound(Name);

         // Runs the base end processing only after all the not-found reports have been written.
         base.EndProcessingErrorHandled();
      }
   }
}
