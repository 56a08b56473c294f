using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host.Storage
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Management.Automation;

   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10Ps;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.Sdk.Types.V1;

   /// <summary>
   /// <para type="synopsis">Creates a new iSCSI applicance target on the specified software or dependent hardware iSCSI host bus adapter (HBA).</para>
   /// <para type="description">
   ///   The New-IScsiHbaTarget cmdlet creates a new iSCSI target on a software iSCSI or dependent hardware iSCSI host bus adapter.
   /// </para>
   /// </summary>
   /// 
   /// <example>
   /// <summary>
   /// Create a new iSCSI target.
   /// </summary>
   /// <code>PS C:\> $hba = Get-VMHostHba -VMHost "192.168.1.1"-Type iScsi | Where { $_.IScsiName -match 'Software iSCSI Adapter' }
   /// PS C:\> $hba | New-IScsiHbaTarget -address "iqn.1992-08.com.netapp:sn.84168427"
   /// </code>
   /// <para type="output">
   /// Address              : 
   /// Authentication       : chapInherited
   /// ChapName             : 
   /// ChapPassword         : 
   /// ChapType             : SpecificInitiatorOnly
   /// Discovery            : Discovery
   /// DowngradeMutualToOneWay   : True
   /// Flags                : {}
   /// LocalIP              : 
   /// MutualChapAuthenticationDisabled : False
   /// MutualChapName       : 
   /// MutualChapPassword   : 
   /// Port                 : 0
   /// TargetAddress        : 
   /// </para>
   /// <para type="output">
   /// Creates a new iSCSI target on the specified iSCSI host bus adapter.
   /// </para>
   /// </example>
   /// 
   /// <para type="outputType">
   /// <item>
   /// <name>EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.IScsiHbaTarget</name>
   /// <description>Returns a IScsiHbaTarget object</description>
   /// </item>
   /// </para>
   /// 
   /// <para type="related link">å[Get-VMHostHba](Get-VMHostHba.html)</para>
   /// <para type="related link">[Get-VMHostStorage](Get-VMHostStorage.html)</para>
   /// <para type="related link">[Set-VMHostStorage](Set-VMHostStorage.html)</para>
   /// <para type="related link">[Get-IScsiHbaTarget](Get-IScsiHbaTarget.html)</para>
   /// </summary>
   [Cmdlet(VerbsCommon.New, "IScsiHbaTarget", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
   public class NewIScsiHbaTarget : BaseCmdlet
   {
      #region Backing Fields

      private EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.IScsiHba[] _iScsiHba;
      private string[] _address;
      /// <summary>
      /// 3260 is used only when the address string carries no port and Port was not supplied.
      /// </summary>
      private const int DEFAULT_PORT_VALUE = 3260;
      private int _port;
      /// <summary>
      /// The Specified flags tell an omitted value apart from an explicit default; for example,
      /// Port 0 or MutualChapEnabled false would otherwise look the same as unset.
      /// </summary>
      private bool _portSpecified;
      private IScsiHbaTargetType _type = IScsiHbaTargetType.Send;
      private string _iScsiName;
      private ChapType _chapType;
      private bool _chapTypeSpecified;
      private string _chapName;
      private string _chapPassword;
      private bool _mutualChapEnabled;
      private bool _mutualChapEnabledSpecified;
      private string _mutualChapName;
      private string _mutualChapPassword;
      private bool _inheritChap;
      private bool _inheritChapSpecified;
      private bool _inheritMutualChap;
      private bool _inheritMutualChapSpecified;
      private VIServer[] _server;

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the NewIScsiHbaTarget class.
      /// </summary>
      public NewIScsiHbaTarget()
         : base()
      {
         // These are the value-type parameters whose Specified flags carry the state; presumably
         // they are skipped so a backup/restore does not run their setters and set the flags by
         // mistake.
         _parameterBackupHelper.SetPropertySkipList(new string[] { "ChapType", "Port", "MutualChapEnabled", "InheritChap", "InheritMutualChap" });
      }

      #endregion

      #region Parameters
      /// <summary>
      /// <para type="description">The iSCSI host bus adapter to set the targets.</para>
      /// </summary>
      [Parameter(ValueFromPipeline = true), ViParameter(Mandatory = true),
      ObnArgumentTransformation(typeof(IScsiHba)), 
      Obsolete("This parameter no longer accepts multiple values.")]
      public EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.IScsiHba[] IScsiHba
      {
         get { return _iScsiHba; }
         set
         {
            // More than one value is still accepted but raises an obsolete warning; every value is
            // processed in DoWork.
            if (value != null && value.Length > 1)
            {
               this.RegisterObsoleteWarning(string.Format(Resources.Strings.Core_PassingMultipleValues_Obsolete, "IScsiHba", "New-IScsiHbaTarget"), true);
            }

            _iScsiHba = value;
         }
      }

      /// <summary>
      /// <para type="description">IP address or DNS name of the iSCSI target to add. The name can be omitted when passing an iSCSI target of type SendTarget.</para>
      /// </summary>
      [Parameter(Position = 0), ValidateNotNullOrEmpty, Obsolete("This parameter no longer accepts multiple values."), 
      ViParameter(Mandatory = true)]
      public string[] Address
      {
         get { return _address; }
         set 
         {
            if (value != null && value.Length > 1)
            {
               this.RegisterObsoleteWarning(string.Format(Resources.Strings.Core_PassingMultipleValues_Obsolete, "Address", "New-IScsiHbaTarget"), true);
            }

            _address = value; 
         }
      }

      /// <summary>
      /// The port number on the iSCSI target to use for communication with the server.
      /// </summary>
      [Parameter(Position = 1), ValidateNotNull, ValidateRange(1, 65535)]
      public int Port 
      {
         get { return _port; }
         set
         {
            _port = value;
            _portSpecified = true; 
         }
      }

      /// <summary>
      /// <para type="description">The type of the iSCSI target - Discovery(SendTargets) or Static target. If the type is not specified the default one is "Discovery".</para>
      /// </summary>
      [Parameter]
      public IScsiHbaTargetType Type
      {
         get { return _type; }
         set { _type = value; }
      }

      /// <summary>
      /// <para type="description">iSCSI name of the target. The parameter is used only in when the target type is set to Static.</para>
      /// </summary>
      [Parameter(Position = 2), ValidateNotNullOrEmpty]
      public string IScsiName
      {
         get { return _iScsiName; }
         set { _iScsiName = value; }
      }

      /// <summary>
      /// <para type="description">The type of the CHAP authentication to use when initiator is authenticating to the target.</para>
      /// </summary>
      [Parameter, ValidateNotNull]
      public ChapType ChapType
      {
         get { return _chapType; }
         set 
         { 
            _chapType = value; 
            _chapTypeSpecified = true; 
         }
      }

      /// <summary>
      /// <para type="description">CHAP name to use. The CHAP name should not exceed the limits of the hbaâ??s CHAP configuration interface.</para>
      /// </summary>
      [Parameter, ValidateNotNullOrEmpty]
      public string ChapName
      {
         get { return _chapName; }
         set { _chapName = value; }
      }

      /// <summary>
      /// <para type="description">CHAP secret to use. The CHAP key length depends on the hardware iSCSI HBA implementation -   128 bits on some ESX(i) hosts and 128/256 bits on other.</para>
      /// </summary>
      [Parameter, ValidateNotNullOrEmpty]
      public string ChapPassword
      {
         get { return _chapPassword; }
         set { _chapPassword = value; }
      }

      /// <summary>
      /// <para type="description">Enables or disables the use of mutual CHAP authentication. Mutual CHAP authentication is used when both the iSCSI target and the iSCSI initiators are authenticated to verify the identity of each other.</para>
      /// </summary>
      [Parameter, ValidateNotNull]
      public bool MutualChapEnabled
      {
         get { return _mutualChapEnabled; }
         set 
         { 
            _mutualChapEnabled = value; 
            _mutualChapEnabledSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">Reverse CHAP name to use. The CHAP name should not exceed the limits of the hbaâ??s CHAP configuration interface.</para>
      /// </summary>
      [Parameter, ValidateNotNullOrEmpty]
      public string MutualChapName
      {
         get { return _mutualChapName; }
         set { _mutualChapName = value; }
      }

      /// <summary>
      /// <para type="description">CHAP secret to use. The CHAP key length depends on the hardware iSCSI HBA implementation - 128 bits on some ESX(i) hosts and 128/256 bits on other.</para>
      /// </summary>
      [Parameter, ValidateNotNullOrEmpty]
      public string MutualChapPassword
      {
         get { return _mutualChapPassword; }
         set { _mutualChapPassword = value; }
      }

      /// <summary>
      /// <para type="description">Should the Bidirectional CHAP authentication settings for the target be inherited from the iSCSI adapter.</para>
      /// </summary>
      [Parameter, ValidateNotNull]
      public bool InheritChap
      {
         get { return _inheritChap; }
         set 
         { 
            _inheritChap = value; 
            _inheritChapSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">Should the Reverse CHAP authentication settings for the target be inherited from the iSCSI adapter.</para>
      /// </summary>
      [Parameter, ValidateNotNull]
      public bool InheritMutualChap
      {
         get { return _inheritMutualChap; }
         set 
         { 
            _inheritMutualChap = value; 
            _inheritMutualChapSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">The vCenter Server systems on which you want to run the cmdlet.</para>
      /// </summary>
      [Parameter, ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      #endregion

      #region BaseCmdlet Overrides

      /// <summary>
      /// Defines the types of affected MOs that the cmdlet parameters could refer to.
      /// If the return value is null, the cmdlet will ignore the server parameter.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// This method contains the cmdlet logic for the MO list to be processed.
      /// </summary>
      /// <param name="moList">The parsed moList.</param>
      /// <param name="parameterName">The name of the MO list parameter.</param>
      /// <param name="isServerParameterObnOnly">The "server" cmdlet parameter is performance-critical and if not specified,
      /// the cmdlet can disable processing of it and thus avoid the performance-expensive postprocessing.</param>
      protected override void GetMoListFromCmdletParameter(
         out IList<VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // This has no null check, so IScsiHba is expected to be set, since it is marked
         // Mandatory.
         moList = Sdk.Util10.MoHelper.ConvertToVersion<VIObjectCoreInterop>(IScsiHba).ToArray();
         parameterName = "IScsiHba";
         // True lets the base skip the costly server postprocessing, since adapter objects already
         // carry their connection.
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// This method should be used for cmdlet parameter validation.
      /// A cmdlet error should be reported instead of throwing an exception.
      /// </summary>
      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         // attempting to validate the parameter combination
         ChapType? chapType = _chapTypeSpecified ? _chapType : (ChapType?)null;
         // A parameter that was not given becomes null, so the shared validator can tell "omitted"
         // apart from "false".
         bool? mutualChapEnabled = _mutualChapEnabledSpecified ? _mutualChapEnabled : (bool?)null;
         bool? inheritChap = _inheritChapSpecified ? _inheritChap : (bool?)null;
         bool? inheritMutualChap = _inheritMutualChapSpecified ? _inheritMutualChap : (bool?)null;
         SharedParameterHelper.TryValidateChapAuthenticationSettings(
             chapType, 
             _chapName, 
             _chapPassword,
             mutualChapEnabled, 
             _mutualChapName, 
             _mutualChapPassword,
             inheritChap, 
             inheritMutualChap);

         // validating the iSCSI name value
         if (_type == IScsiHbaTargetType.Send && !string.IsNullOrEmpty(_iScsiName))
         {
            throw ExceptionHelper.NewInvalidArgument(
               "Core_NewIScsiHbaTarget_TryValidateParameterList_OnBeginProcessing_InvalidIScsiName",
               "IScsiName");                              
         }
         else if (_type == IScsiHbaTargetType.Static && string.IsNullOrEmpty(_iScsiName))
         {
            throw ExceptionHelper.NewInvalidArgument(
               "Core_NewIScsiHbaTarget_TryValidateParameterList_OnBeginProcessing_MissingIScsiName",
               "IScsiName"); 
         }

         // Test array of addresses, write message if error in an address, remove address with error from array.
         if (_address != null)
         {
            List<string> addressListTemp = new List<string>();
            NamedIPEndPoint ip;

            for (int i = 0; i < _address.Length; i++)
            {
               ip = NamedIPEndPointTransformationAttribute.TryParseAddress(_address[i]);
               if (ip.Port != null && (1 > ip.Port || ip.Port > 65535))
               {
                  _messageHelper.WriteNonTerminatingError(
                     ExceptionHelper.NewInvalidArgument(
                        "Core_NewIScsiHbaTarget_TryValidateParameterList_OnBeginProcessing_InvalidAddressPort",
                        "Address", ip.Port.ToString(), "1 to 65535"));
               }
               else
               {
                  addressListTemp.Add(_address[i]);
               }
            }
            // Assigns the valid address values to the string array _address
            _address = (addressListTemp.Count > 0) ? addressListTemp.ToArray() : null;
         }
      }

      /// <summary>
      /// Performance-critical work should not be invoked by this method. Instead it should create a worker class to execute this and 
      /// return it via CreateWorker().
      /// </summary>
      /// <param name="client">The client object to be used.</param>
      /// <param name="moList">The list of MORs as fetched in GetMoListFromCmdletParameter().</param>
      /// <returns>Should be null (actually - ignored).</returns>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         string caption = Resources.Strings.Core_NewIScsiHbaTarget_DoWork_ActionCaption;
         NamedIPEndPoint namedAddr;
         string actionMessage;
         // These out flags are overwritten on each call and are not read after it.
         bool foundDefaultChapName = false,  // passed by ref
              foundDefaultMutualChapName = false; // passed by ref

         foreach (IScsiHbaInterop iScsiHba in moList)
         {
            // Iterating through the IP addresses in order to create a new iSCSI target per each address.
            foreach (string address in _address)
            {
               namedAddr = NamedIPEndPointTransformationAttribute.TryParseAddress(address);

               // The port is chosen in this order: the port in the address, then Port, then 3260.
               // The same expression is repeated in the call below and must be kept in step with
               // it.
               actionMessage = string.Format(Resources.Strings.Core_NewIScsiHbaTarget_DoWork_ActionMessage, _type.ToString().ToLower(), iScsiHba.Device, namedAddr.Host, namedAddr.Port == null ? (_portSpecified ? _port : DEFAULT_PORT_VALUE) : namedAddr.Port.Value);
               // ShouldProcess comes before each target is created, so with High ConfirmImpact
               // every address on every adapter asks for its own confirmation.
               if (ShouldProcess(actionMessage, actionMessage, caption))
               {
                  try
                  {
                     WriteObject(client.StorageService.NewIScsiHbaTarget(
                        iScsiHba,
                        namedAddr.Host,
                        namedAddr.Port == null ? (_portSpecified ? _port : DEFAULT_PORT_VALUE) : namedAddr.Port.Value,
                        _type,
                        _iScsiName,
                        _chapTypeSpecified ? _chapType : (ChapType?)null,
                        SharedParameterHelper.GetDefaultChapName(
                           iScsiHba.IScsiName,
                           _chapName, _chapTypeSpecified ? _chapType : (ChapType?)null,
                           out foundDefaultChapName),
                        _chapPassword,
                        _mutualChapEnabledSpecified ? _mutualChapEnabled : (bool?)null,
                        SharedParameterHelper.GetDefaultMutualChapName(
                           iScsiHba.IScsiName,
                           _mutualChapName,
                           _mutualChapEnabledSpecified ? _mutualChapEnabled : (bool?)null,
                           out foundDefaultMutualChapName),
                        _mutualChapPassword,
                        GetInheritChapValue(),
                        GetInheritMutualChapValue()));
                  }
                  catch (VimException vimException)
                  {
                     // A failed create is reported without stopping the loop, so the remaining
                     // addresses and adapters are still tried.
                     _messageHelper.WriteNonTerminatingError(vimException);
                  }
               }
            }
         }

         // The empty list means the creations made here produce no tasks to wait for.
         return new List<TaskInterop>();
      }

      /// <summary>
      /// returns the inehitChap parameter for the worker depending on the specified parameters.
      /// </summary>
      /// <returns>a specific value of inheritChap worker parameter.</returns>
      private bool? GetInheritChapValue()
      {
         // A value that was given explicitly always wins; null leaves the choice to the storage
         // service.
         bool? inheritChapValue = _inheritChapSpecified ? _inheritChap : (bool?)null;
         // the effective default cmdlet value for InheritChap worker parameter
         // differs depending on cmdlet's parameters' specification
         if (!_inheritChapSpecified && _chapName == null && _chapPassword == null && !_chapTypeSpecified)
            inheritChapValue = true;

         return inheritChapValue;
      }
      /// <summary>
      /// returns the inehitMutualChap parameter for the worker depending on the specified parameters.
      /// </summary>
      /// <returns>a specific value of inheritMutualChap worker parameter.</returns>
      private bool? GetInheritMutualChapValue()
      {
         bool? inheritMutualChapValue = _inheritMutualChapSpecified ? _inheritMutualChap : (bool?)null;
         // The default to inherit applies only when nothing about mutual CHAP was given and
         // one-way CHAP is left unset or set to Prohibited.
         if (!_inheritMutualChapSpecified && !_mutualChapEnabledSpecified && _mutualChapName == null && _mutualChapPassword == null)
         {
            if (!_chapTypeSpecified || _chapType == ChapType.Prohibited)
               inheritMutualChapValue = true;
         }

         return inheritMutualChapValue;
      }
      #endregion
   }
}
