/*
 * Copies items between the local file system and vSphere datastores, or from one datastore path to
 * another. For each pipeline record, TryValidateSourceItem turns every input into resolved
 * provider paths, each tagged with whether it came from the FileSystem provider.
 * TryValidateDestination then supplies the destination path and whether it is local. The loop
 * sends each source to a download, an upload or a datastore-to-datastore copy on a VimDatastore
 * provider instance. Bad items become non-terminating errors, so the other items are still
 * processed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Cmdlets.Provider;
using EvteTo.VimAutomation.ViCore.Cmdlets.Provider.DatastoreProvider;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Copy, "DatastoreItem", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Low)]
   public partial class CopyDatastoreItem : BaseCmdlet
   {
      private object[] _item;
      /// <summary>
      /// Defaults to ".", the current location, when no Destination is bound.
      /// </summary>
      private object _destination = ".";
      private bool _force;
      private bool _recurse;
      private bool _passThru;
      /// <summary>
      /// Keys are resolved provider paths and values are true when the path came from the
      /// FileSystem provider. It is rebuilt on every record when Item is set.
      /// </summary>
      private Dictionary<String, Boolean> _sourceItemList;
      private String _destinationPath;
      /// <summary>
      /// Decides, together with each source's flag, which of the three transfer operations runs.
      /// </summary>
      private Boolean _isLocalFileDestination;

      [ValidateNotNullOrEmpty, Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      public Object[] Item
      {
         get { return _item; }
         set { _item = value; }
      }

      [Parameter(Position = 1), ValidateNotNull]
      public Object Destination
      {
         get { return _destination; }
         set { _destination = value; }
      }

      [Parameter]
      public SwitchParameter Force
      {
         get { return _force; }
         set { _force = value; }
      }

      [Parameter]
      public SwitchParameter PassThru
      {
         get { return _passThru; }
         set { _passThru = value; }
      }

      [Parameter]
      public SwitchParameter Recurse
      {
         get { return _recurse; }
         set { _recurse = value; }
      }      

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Validation must run first, because the loop reads _sourceItemList, _destinationPath and
      /// _isLocalFileDestination. If no source was ever resolved, _sourceItemList stays null and
      /// nothing is copied.
      /// </summary>
      protected override void ProcessRecordErrorHandled()
      {
         TryValidateSourceItem();

         TryValidateDestination();         

         if (_sourceItemList != null)
         {
            foreach (KeyValuePair<String, Boolean> item in _sourceItemList)
            {
               // A local source with a local destination is the one case not handled here. Every
               // other combination goes through the datastore provider.
               if (!item.Value || !_isLocalFileDestination)
               {
                  var providerInfo = SessionState.Provider.GetOne("VimDatastore");
                  // A new provider instance is created per source item, and it carries the Force
                  // and PassThru switches into the provider operation.
                  var providerInstance = (VmStoreProvider)VimBaseNavigationProvider.CreateProviderInstance(providerInfo, this, Force, PassThru);

                  // Datastore source to local destination (flag false, local true) downloads the
                  // item.
                  if (_isLocalFileDestination)
                  {
                     providerInstance.DownloadItem(item.Key, _destinationPath, Recurse);
                  }
                  else
                  {
                     // Local source to datastore destination uploads the item. Datastore to
                     // datastore is copied on the server side.
                     if (item.Value)
                     {
                        providerInstance.UploadItem(item.Key, _destinationPath, Recurse);
                     }
                     else
                     {
                        providerInstance.InvokeCopyItem(item.Key, _destinationPath, Recurse);
                     }
                  }
               }
               else
               {
                  // Reports local-to-local copies as an invalid-argument error and continues with
                  // the next item.
                  _messageHelper.WriteNonTerminatingError(
                     ExceptionHelper.CreateClientSideException("Core_CopyDatastoreItem_DoWork_LocalFileOperation",
                                                                ErrorCategory.InvalidArgument,
                                                                _item,
                                                                null,
                                                                typeof(VimException),
                                                                ResourceHelper.ResourceService,
                                                                null,
                                                                item.Key, _destinationPath));
               }
            }
         }
      }

      /// <summary>
      /// Normalises each entry of Item into a path, resolves it through the session's providers and
      /// records it with its source provider.
      /// </summary>
      private void TryValidateSourceItem()
      {
         if (_item != null)
         {
            _sourceItemList = new Dictionary<String, Boolean>();            

            foreach (var currentSourceItem in _item)
            {               
               // Pipeline values can arrive wrapped in PSObject, so the type checks below run on
               // the underlying object.
               Object currentItem = currentSourceItem is PSObject ? ((PSObject)currentSourceItem).BaseObject : currentSourceItem;

               // Numbers and chars become strings so they can be used as paths, for example 42
               // becomes "42". Boolean is excluded, so true stays a Boolean and is rejected below
               // as an unsupported type.
               if (currentItem.GetType().IsPrimitive && currentItem.GetType() != typeof(Boolean))
                  currentItem = currentItem.ToString();

               String currentPath = null;

               if (currentItem is DatastoreItem)
               {
                  currentPath = ((DatastoreItem)currentItem).FullName;
               }
               else if (currentItem is FileSystemInfo)
               {
                  currentPath = ((FileSystemInfo)currentItem).FullName;
               }
               else if (currentItem is String)
               {
                  currentPath = (String)currentItem;
               }
               else
               {
                  // Unsupported types leave currentPath null, so the resolution step below is
                  // skipped for this item.
                  _messageHelper.WriteNonTerminatingError(
                     ExceptionHelper.CreateClientSideException("Core_CopyDatastoreItem_TryValidateSourceItem_InvalidItemType",
                                                                 ErrorCategory.InvalidArgument,
                                                                 _item,
                                                                 null,
                                                                 typeof(VimException),
                                                                 ResourceHelper.ResourceService,
                                                                 null,
                                                                 currentItem.GetType().Name));
               }

               if (!String.IsNullOrEmpty(currentPath))
               {
                  ProviderInfo sourceProviderInfo = null;
                  Collection<String> resolvedSourceItemListForCurrentItem = null;

                  try
                  {
                     // One PowerShell path can resolve to several provider paths, for example when
                     // it contains wildcards. The provider that resolved it is returned through
                     // sourceProviderInfo.
                     resolvedSourceItemListForCurrentItem = SessionState.Path.GetResolvedProviderPathFromPSPath(currentPath, out sourceProviderInfo);
                  }
                  catch (Exception ex)
                  {
                     // A path that cannot be resolved becomes a non-terminating error with the
                     // original exception attached. The result stays null, so the item is skipped.
                     _messageHelper.WriteNonTerminatingError(
                        ExceptionHelper.CreateClientSideException("Core_CopyDatastoreItem_TryValidateSourceItem_InvalidSourceItem",
                                                                    ErrorCategory.InvalidArgument,
                                                                    _item,
                                                                    ex,
                                                                    typeof(VimException),
                                                                    ResourceHelper.ResourceService,
                                                                    null,
                                                                    ex.Message));
                  }

                  if (resolvedSourceItemListForCurrentItem != null)
                  {
                     // Only the datastore and file-system providers are accepted as sources.
                     if ((sourceProviderInfo.Name == "VimDatastore") || (sourceProviderInfo.Name == "FileSystem"))
                     {
                        foreach (var item in resolvedSourceItemListForCurrentItem)
                        {
                           // Dictionary.Add throws an ArgumentException if two inputs resolve to
                           // the same path. The value is true only for FileSystem sources, and
                           // ProcessRecordErrorHandled uses it to choose between upload, download
                           // and copy.
                           _sourceItemList.Add(item, (sourceProviderInfo.Name == "FileSystem"));
                        }
                     }
                     else
                     {
                        // Any other provider, such as the registry, is reported together with the
                        // two accepted provider names.
                        _messageHelper.WriteNonTerminatingError(
                        ExceptionHelper.CreateClientSideException("Core_CopyDatastoreItem_TryValidateSourceItem_InvalidItemProvider",
                                                                    ErrorCategory.InvalidArgument,
                                                                    _item,
                                                                    null,
                                                                    typeof(VimException),
                                                                    ResourceHelper.ResourceService,
                                                                    null,
                                                                    sourceProviderInfo.Name,
                                                                    "VimDatastore", "FileSystem"));
                     }
                  }
               }
            }
         }
      }
   }
}
