/*
 * Grants a role to one or more accounts on inventory objects and writes out each permission it
 * creates. Principal, Role and Entity are all required, and the Entity values are handed over
 * through GetMoListFromCmdletParameter. DoWork works for one client and its list of entities. It
 * first checks that the role belongs to that client's connection; if it doesn't, DoWork writes a
 * single error and does nothing else. Otherwise it pairs every entity with every principal, skips
 * principals from another connection with an error, and asks the inventory service to create each
 * confirmed permission.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.PermissionManagement
{
   [Cmdlet(
      VerbsCommon.New,
      "VIPermission",
      SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.Low)]
   public class NewVIPermission : BaseCmdlet
   {
      /// <summary>
      /// Accounts that receive the role. The Principal setter warns when more than one is passed
      /// but keeps them all, so DoWork still loops over each one.
      /// </summary>
      private VIAccount[] _principal;

      /// <summary>
      /// Starts as true, so the value passed to NewPermission is true unless the Propagate
      /// parameter sets it otherwise.
      /// </summary>
      private Boolean _propagate = true;

      /// <summary>
      /// Role to grant. Its Uid must carry the connection of the client that DoWork runs for, as
      /// checked by TryValidateRoleClient.
      /// </summary>
      private Role _role;

      /// <summary>
      /// Target objects. They reach DoWork through GetMoListFromCmdletParameter, not directly.
      /// </summary>
      private VIObject[] _entity;

      private VIServer[] _server;

      [Parameter(Position = 0)]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [Obsolete("This parameter no longer accepts multiple values.")]
      [ObnArgumentTransformation(
         typeof(VIAccount),
         ContextPrincipalName = "AccountFullName")]
      public VIAccount[] Principal
      {
         get
         {
            return this._principal;
         }
         set
         {
            // Only an array with two or more items raises the obsolete warning; null or a single
            // account is stored without one. The value is stored in every case, so several
            // accounts still each get a permission.
            if (value != null && value.Length > 1)
            {
               RegisterObsoleteWarning(
                  string.Format(Resources.Strings.Core_PassingMultipleValues_Obsolete, "Principal", "New-VIPermission"), 
                  buildParameterSetWarning: true);
            }
            this._principal = value;
         }
         
      }

      /// <summary>
      /// Builds a list from the String of each Principal value that is a StringWrapper and skips
      /// every other value. For example, a StringWrapper and a resolved account give a one-item
      /// array. An unset Principal gives an empty array. The Principal transformation names this
      /// property as its ContextPrincipalName.
      /// </summary>
      public string[] AccountFullName
      {
         get
         {
            List<string> accountFullNames = new List<string>();
            if (this._principal != null)
            {
               foreach (var principal in this._principal)
               {
                  var sw = principal as StringWrapper;
                  if (sw != null) 
                  {
                     string asString = sw.String;
                     accountFullNames.Add(asString);
                  }
               }
            }
            return accountFullNames.ToArray();
         }
      }

      [Parameter]
      [ValidateNotNullOrEmpty]
      public Boolean Propagate
      {
         get
         {
            return this._propagate;
         }
         set
         {
            this._propagate = value;
         }
      }

      [Parameter(Position = 1)]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(Role))]
      public Role Role
      {
         get
         {
            return this._role;
         }
         set
         {
            this._role = value;
         }
      }

      [Parameter(Position = 2, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(Cluster),
                                 typeof(Datacenter),
                                 typeof(Folder),
                                 typeof(VirtualMachine),
                                 typeof(Template),
                                 typeof(Folder),
                                 typeof(VApp),
                                 typeof(VMHost),
                                 typeof(ResourcePool),
                                 typeof(Datastore),
                                 typeof(DatastoreCluster))]
      [Obsolete("This parameter no longer accepts multiple values.")]
      public VIObject[] Entity
      {
         get
         {
            return this._entity;
         }
         set
         {
            // Same rule as Principal: more than one entity gives a warning, and all of them are
            // still stored and processed.
            if (value != null && value.Length > 1)
            {
               RegisterObsoleteWarning(
                  string.Format(Resources.Strings.Core_PassingMultipleValues_Obsolete, "Entity", "New-VIPermission"), 
                  buildParameterSetWarning: true);
            }
            this._entity = value;
         }
      }

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get 
         { 
            return this._server; 
         }
         set
         {
            this._server = value;
         }
      }

      /// <summary>
      /// Supplies the Entity values, converted to the core interop type, as the objects to work on,
      /// under the name "Entity". isScalarCmdlet is false here, while NewVIRole passes servers and
      /// true.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(
         out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, 
         out String parameterName, 
         out Boolean isScalarCmdlet)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(this._entity);
         parameterName = "Entity";
         isScalarCmdlet = false;
      }

      protected override List<TaskInterop> DoWork(
         VIAutomation client,
         List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // If the role belongs to another connection, TryValidateRoleClient has already written
         // the error and every entity for this client is skipped.
         if (TryValidateRoleClient(client))
         {
            String actionCaption = Resources.Strings.Core_NewVIPermission_DoWork_ActionCaption;
            foreach (VIObjectInterop entity in moList)
            {
               // Every entity is crossed with every principal, so 2 entities and 3 accounts lead
               // to as many as 6 NewPermission calls, each confirmed on its own.
               foreach (var principal in this._principal)
               {
                  // Each principal must be a VIAccountInterop at this point; a value of any other
                  // type makes the cast throw.
                  VIAccountInterop viAccountInterop = (VIAccountInterop)principal;
                  // An account that belongs to a different client gets a non-terminating
                  // InvalidArgument error naming it, and the loop moves on to the next principal.
                  if (client.Equals(viAccountInterop.Client))
                  {
                     string confirmationMessage = String.Format(
                         Resources.Strings.Core_NewVIPermission_DoWork_ActionMessage,
                         entity.Name,
                         viAccountInterop.Name,
                         this._role.Name);
                     // The same text serves as both the description and the warning that
                     // ShouldProcess shows for -WhatIf and -Confirm.
                     if (ShouldProcess(
                        confirmationMessage,
                        confirmationMessage,
                        actionCaption))
                     {
                        // Stays null when NewPermission throws a VimException, so nothing is
                        // written out for that entity and principal pair.
                        Permission permission = null;
                        try
                        {
                           permission = client.InventoryService.NewPermission(
                              entity,
                              viAccountInterop,
                              MoHelper.ConvertToVersion<RoleInterop>(this._role),
                              this._propagate);
                        }
                        catch (NotFound nf)
                        {
                           // NotFound ends the whole cmdlet with a terminating error. Other
                           // VimException errors below are only reported, and the loops keep
                           // going.
                           throw ExceptionHelper.MakeDistributedTerminatingError<NotFound>(
                              nf);
                        }
                        catch (VimException.VimException e)
                        {
                           this._messageHelper.WriteNonTerminatingError(e);
                        }
                        if (permission != null)
                        {
                           // Writes the permission with enumeration turned on, so a collection
                           // result is sent down the pipeline item by item.
                           WriteObject(permission, true);
                        }
                     }
                  }
                  else
                  {
                     this._messageHelper.WriteNonTerminatingError(
                        ExceptionHelper.CreateClientSideException(
                        "Core_NewVIPermission_DoWork_PrincipalFromDifferentServerSpecified",
                        VimException.ErrorCategory.InvalidArgument,
                        this._principal,
                        null,
                        typeof(VimException.VimException),
                        ResourceHelper.ResourceService,
                        client.ConnectionId,
                        new Object[]
                        { 
                           viAccountInterop.Name
                        }));
                  }
               }
            }
         }
         // The work is synchronous, so no tasks are handed back.
         return new List<TaskInterop>();
      }

      /// <summary>
      /// Returns true when the connection part of the role's Uid, taken by
      /// DistinguishedName.GetConnectionDn, equals client.ConnectionId. Otherwise it writes a
      /// non-terminating InvalidArgument error about the role and returns false. A role whose Uid
      /// comes from another server therefore stops the whole client in DoWork.
      /// </summary>
      private bool TryValidateRoleClient(VIAutomation client)
      {
         bool result = true;
         if (client.ConnectionId
             != DistinguishedName.GetConnectionDn(this._role.Uid))
         {
            result = false;
            this._messageHelper.WriteNonTerminatingError(
               ExceptionHelper.CreateClientSideException(
               "Core_NewVIPermission_DoWork_RoleFromDifferentServerSpecified",
               VimException.ErrorCategory.InvalidArgument,
               this._role,
               null,
               typeof(VimException.VimException),
               ResourceHelper.ResourceService,
               client.ConnectionId,
               new Object[0]));
         }
         return result;
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }
   }
}
