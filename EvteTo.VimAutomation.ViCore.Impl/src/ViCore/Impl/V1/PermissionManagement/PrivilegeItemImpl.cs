/*
 * A single privilege that belongs to a group. It adds the applied-on-parent flag and the parent
 * group id, and resolves the parent group object lazily through the stored client on the first
 * read of ParentGroup.
 */
using System;
using System.Diagnostics;
using Vim = EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.PermissionManagement
{
   internal class PrivilegeItemImpl
      : PrivilegeImpl,
         PrivilegeItemInterop
   {
      readonly Boolean _appliedOnParent;
      readonly String _parentGroupId;
      PrivilegeGroup _parentGroup;
      VIAutomation _client;

      internal PrivilegeItemImpl(
         String description,
         String id,
         String name,
         Boolean appliedOnParent,
         String parentGroupId,
         VIAutomation client,
         Vim.AuthorizationPrivilege privilegeItem)
         : base(description, id, name, client, privilegeItem)
      {
         _client = client;
         _appliedOnParent = appliedOnParent;
         _parentGroupId = parentGroupId;
      }

      public Boolean AppliedOnParent
      {
         [DebuggerStepThrough]
         get { return _appliedOnParent; }
      }

      public String ParentGroupId
      {
         [DebuggerStepThrough]
         get { return _parentGroupId; }
      }

      public PrivilegeGroup ParentGroup
      {
         get
         {
            if (_parentGroup == null)
               InitializeParentGroup();

            return _parentGroup;
         }
      }

      private void InitializeParentGroup()
      {
         // Queries the privilege inventory and takes the first entry whose Id equals
         // _parentGroupId. With no match the result is null, so the next read of ParentGroup
         // queries again. A match that is not a PrivilegeGroup makes the cast throw
         // InvalidCastException.
         var inventory = _client.InventoryService.GetPrivilege(true, false, null,null);
         _parentGroup = (PrivilegeGroup) Array.Find(inventory, interop => ((Privilege) interop).Id == _parentGroupId);
      }
   }
}
