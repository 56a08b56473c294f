using System.Collections.Generic;
using System.IO;
using System.Management.Automation;
using EvteTo.Security.CredentialStore;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// SupportsShouldProcess is false, so -WhatIf and -Confirm are not offered, and ConfirmImpact
   /// has no prompting effect.
   /// </summary>
   [Cmdlet(VerbsCommon.New, "VICredentialStoreItem", 
      ConfirmImpact = ConfirmImpact.Medium,
      SupportsShouldProcess = false)]
   public class NewVICredentialStoreItem : PSCmdlet
   {
      private string _file;
      private string _host;
      private string _password;
      private string _user;
      #region Cmdlet Parameters

      /// <summary>
      /// <para type="description">Specifies the name or IP Address of the vCenter Server system.</para>
      /// </summary>
      [Parameter(Position = 0, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string Host
      {
         get { return _host; }
         set { _host = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the user name of the user who connects to the vCenter Server system.</para>
      /// </summary>
      [Parameter(Position = 1, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string User
      {
         get { return _user; }
         set { _user = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the password of the user who connects to the vCenter Server system.</para>
      /// </summary>
      [Parameter(Position = 2, Mandatory = false)]
      public string Password
      {
         get { return _password; }
         set { _password = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the credential file to be created. If a credential file name is specified and no such file exists, the credential file will be created. If no file name is specified, the Windows Credential Manager storage will be used to store the credentials in your profile. The default is "$Env:AppData\EvteTo\credstore\vicredentials.xml".
/// </para>
      /// </summary>
      [Parameter(Position = 3)]
      [ValidateNotNullOrEmpty]
      public string File
      {
         get
         {
            // A relative value is combined with the current file-system location when it is read.
            // Null or empty is passed through so that ProcessRecord can fall back to the default
            // store.
            return string.IsNullOrEmpty(_file) || Path.IsPathRooted(_file)
                      ? _file
                      : Path.Combine(SessionState.Path.CurrentFileSystemLocation.ProviderPath, _file);
         }
         set
         {
            ProviderInfo providerInfo;
            PSDriveInfo drive;
            // Converts a PowerShell path, such as one on a PSDrive, to a provider path without
            // requiring the file to exist, since the file may be created later.
            _file = SessionState.Path.GetUnresolvedProviderPathFromPSPath(value, out providerInfo, out drive);
         }
      }

      #endregion Cmdlet Parameters

      #region Cmdlet Implementation


      protected override void ProcessRecord()
      {
         // With no file given, the factory receives null rather than a FileInfo.
         FileInfo file = string.IsNullOrEmpty(File) ? null : new FileInfo(File);
         List<VICredentialStoreItemImpl> result = new List<VICredentialStoreItemImpl>();

         ICredentialStore credStore = null;
         //Encapsulating into a EvteTo credential store file
         try
         {
            credStore = CredentialStoreFactory.CreateCredentialStore(file);

            // A missing password is stored as empty, because calling ToCharArray on null would
            // throw.
            if (Password == null)
            {
               Password = "";
            }

            credStore.AddPassword(Host, User, Password.ToCharArray());
            // The output item reads the password back from the store instead of echoing the input.
            result.Add(new VICredentialStoreItemImpl(Host, User, new string(credStore.GetPassword(Host, User)), File));
         }
         finally
         {
            if (credStore != null)
            {
               // The null check covers the factory throwing before credStore was assigned. The
               // store is closed even if AddPassword fails.
               credStore.Close();
            }
         }

         // Passing true enumerates the list, so the caller receives the item and not the list.
         WriteObject(result, true);
      }

      #endregion Cmdlet Implementation

   }
}
