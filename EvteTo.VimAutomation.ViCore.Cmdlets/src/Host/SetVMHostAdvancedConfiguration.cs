/*
 * Sets advanced configuration values on hosts, from either a single Name/Value pair or a hashtable
 * of pairs. For each host, DoWork checks the host state through IsValidHost, then reads the
 * current advanced configuration. Each new value is converted to the type of the existing setting
 * by TryCastToCorrectType, and each setting is confirmed and written separately. DoWork then reads
 * back and outputs only the settings that were written. BeforeDoWork adds an obsolete warning
 * after the base preparation runs. Service errors become non-terminating errors, scoped to one
 * setting or to one host.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   [Cmdlet("Set", "VMHostAdvancedConfiguration", ConfirmImpact = ConfirmImpact.Medium, DefaultParameterSetName = "NameValueParameterSet", 
      SupportsShouldProcess = true)]
   [Obsolete("Use Set-AdvancedSetting cmdlet instead.")]
   public class SetVMHostAdvancedConfiguration : BaseCmdlet
   {
      /// <summary>
      /// Parameter set names. NAME_VALUE_PARAMETER_SET is also the default set named in the Cmdlet
      /// attribute.
      /// </summary>
      private const string HASHTABLE_PARAMETER_SET = "HashtableParameterSet"; 
      private const string NAME_VALUE_PARAMETER_SET = "NameValueParameterSet"; 

      private System.Collections.Hashtable _nameValue;
      private string _name;
      private Object _value;
      private VIServer[] _server;

      /// <summary>
      /// The name-value pair map containing the parameters to 
      /// set on the VMHost
      /// </summary>
      [Parameter(ParameterSetName = HASHTABLE_PARAMETER_SET,
         ValueFromPipeline = true, Position = 0), 
      ValidateNotNullOrEmpty]
      public Hashtable NameValue
      {
         get { return _nameValue; }
         set { _nameValue = value; }
      }

      /// <summary>
      /// The name of the advanced setting to set.
      /// </summary>
      [Parameter(ParameterSetName = NAME_VALUE_PARAMETER_SET, Position = 0), ValidateNotNullOrEmpty]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// The value of the advanced setting to set.
      /// </summary>
      [Parameter(ParameterSetName = NAME_VALUE_PARAMETER_SET, Position = 1)]
      public object Value
      {
         get { return _value; }
         set { _value = value; }
      }

      /// <summary>
      /// The VMHosts on which the operation will be performed.
      /// </summary>
      [ViParameter(Mandatory = true), ValidateNotNullOrEmpty, ObnArgumentTransformation(typeof (VMHost)),
      ProviderContext(SearchUp = true), VmHostContextParameter, Parameter(Position = 2, ValueFromPipeline = true), 
      Alias("Host")]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }
      /// <summary>
      /// Starts as the framework's default host array, so the field holds a value even when VMHost
      /// is not bound.
      /// </summary>
      private VMHost[] _vmHost = Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;

      /// <summary>
      /// The vCenter/ESX server(s) upon which to operate.
      /// </summary>
      [Parameter, ObnArgumentTransformation(typeof (VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// The hosts in _vmHost are the objects handed over, reported under the parameter name
      /// "VMHost".
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "VMHost";
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost);
         isServerParameterObnOnly = false;
      }

      protected override void BeforeDoWork(VIConnection connection, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
        
         base.BeforeDoWork(connection, moList);
         // Registered after the base preparation, with the obsolete-warning resource text.
         this.RegisterObsoleteWarning(Strings.ViCore_SetVMHostAdvancedConfiguration_ObsoleteWarning, false); 
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string actionCaption = Strings.Core_SetVMHostAdvancedConfiguration_DoWork_ActionCaption;

         foreach (VMHost host in moList)
         {
            // A host that fails validation is skipped after its error has been written.
            if (IsValidHost(host.Id, client))
            {
               // get current config
               System.Collections.Hashtable currentCfgs = client.SystemManagementService.
                  GetVmHostAdvancedConfiguration(host.Id, null);

               // Collects only the keys actually written after confirmation, so the read-back at
               // the end covers just those keys.
               List<string> writeBackList = new List<string>();

               if (ParameterSetName == HASHTABLE_PARAMETER_SET)
               {
                  // Each key is cast to string, so the hashtable keys must be strings.
                  foreach (DictionaryEntry entry in _nameValue)
                  {
                     // Unwraps PSObject so that Convert.ChangeType works on the underlying value.
                     object value = entry.Value is PSObject
                        ? ((PSObject)entry.Value).BaseObject
                        : entry.Value;

                     // This call sits outside the try block, so a conversion failure thrown here
                     // is not caught by the handler below and leaves the loop.
                     value = TryCastToCorrectType((string)entry.Key, value, currentCfgs);
                     
                     try
                     {
                        string actionMessage = 
                           string.Format(Strings.Core_SetVMHostAdvancedConfiguration_DoWork_ActionMessage, entry.Key);
                        // Confirmation is asked per setting and per host.
                        if (ShouldProcess(actionMessage, actionMessage, actionCaption))
                        {
                           client.SystemManagementService.SetVmHostAdvancedConfiguration(host.Id, (string)entry.Key, value);
                           writeBackList.Add((string)entry.Key);
                        }
                     }
                     catch (VimException vimException)
                     {
                        _messageHelper.WriteNonTerminatingError(vimException);
                     }
                  }
               }
               else
               {
                  // Same unwrap, cast, confirm and write steps as the hashtable branch, applied to
                  // the single Name/Value pair.
                  object value = _value is PSObject ? ((PSObject)_value).BaseObject : _value;
                  value = TryCastToCorrectType(Name, value, currentCfgs);

                  try
                  {
                     string actionMessage = string.Format(Strings.Core_SetVMHostAdvancedConfiguration_DoWork_ActionMessage, Name);
                     if (ShouldProcess(actionMessage, actionMessage, actionCaption))
                     {
                        client.SystemManagementService.SetVmHostAdvancedConfiguration(host.Id, Name, value);
                        writeBackList.Add(Name);
                     }
                  }
                  catch (VimException vimException)
                  {
                     _messageHelper.WriteNonTerminatingError(vimException);
                  }
               }

               // Nothing is output for a host when no setting was written, for example when every
               // confirmation was declined.
               if (writeBackList.Count > 0)
                  // write the current state
                  WriteObject(client.SystemManagementService.GetVmHostAdvancedConfiguration(host.Id,
                     writeBackList.ToArray()));
            }

         }
         return new List<TaskInterop>();
      }

      /// <summary>
      /// For a key that already exists in the current configuration, converts the value to the
      /// runtime type of the existing value. For example, an existing Int32 setting and the input
      /// "5" give the Int32 5, while "abc" throws an InvalidArgument client exception naming the
      /// key, the source type and the destination type. Unknown keys pass through unchanged.
      /// </summary>
      private static object TryCastToCorrectType(string key, object value, System.Collections.Hashtable list)
      {
         object castValue = value;
         if (list.ContainsKey(key))
         {
            Type destType = list[key].GetType(); 
            try
            {
               castValue = Convert.ChangeType(value, destType);
            }
            catch
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Core_SetVMHost_TryCastToCorrectType_InvalidCast",
                  ErrorCategory.InvalidArgument, null, null, typeof(VimException), 
                  ResourceHelper.ResourceService, null, key, value.GetType().Name, destType.Name);
            }
         }

         return castValue;
      }


      /// <summary>
      /// Returns true unless TryValidateVmHostState throws a VimException. In that case the error
      /// is written as non-terminating and false is returned.
      /// </summary>
      private bool IsValidHost(string hostId, VIAutomation client)
      {
         bool valid = true;
         try
         {
            client.SystemManagementService.TryValidateVmHostState(hostId);
         }
         catch (VimException vimException)
         {
            _messageHelper.WriteNonTerminatingError(vimException);
            valid = false;
         }

         return valid;
      }
   }
}
