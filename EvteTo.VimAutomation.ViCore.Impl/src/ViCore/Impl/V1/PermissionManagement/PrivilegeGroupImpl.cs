/*
 * A privilege group: a PrivilegeImpl with a list of privilege ids added. The base constructor sets
 * the description, id, name, uid and connection id.
 */
using System;
using System.Diagnostics;
using Vim = EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.PermissionManagement
{
   internal class PrivilegeGroupImpl
      : PrivilegeImpl,
         PrivilegeGroupInterop
   {
      /// <summary>
      /// Stored and returned as the same array reference passed in; nothing here copies it.
      /// </summary>
      readonly String[] _privilegeList;

      internal PrivilegeGroupImpl(
         String description,
         String id,
         String name,
         String[] privilegeList,
         VIAutomation client,
         Vim.ElementDescription privilegeGroup)
         : base(description, id, name, client, privilegeGroup)
      {
         _privilegeList = privilegeList;
      }

      public String[] PrivilegeList
      {
         [DebuggerStepThrough]
         get { return _privilegeList; }
      }
   }
}
