/*
 * Represents one access rule that binds an access level to an entity and to a user, group or org,
 * and derives its unique identifier from those two objects.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   using EvteTo.VimAutomation.Cloud.Types.V1;
   using EvteTo.VimAutomation.Cloud.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;

   internal class CIAccessControlRuleImpl : CIObjectCoreImpl, CIAccessControlRuleInterop
   {
      public AccessLevel AccessLevel { get; private set;}

      public AccessControlledEntity Entity { get; private set;}

      public CIObject User { get; private set;}

      internal CIAccessControlRuleImpl(AccessLevel accessLevel, AccessControlledEntity entity, CIObject user, CIClientImpl client)
         : base(client)
      {
         AccessLevel = accessLevel;
         Entity = entity;
         User = user;
         // The base constructor leaves _uid null, so it is set here; equality and hashing read it.
         _uid = CreateUid(entity, user);
      }

      /// <summary>
      /// Builds the Uid from the entity's Uid, then an empty CIAccessControlRule RDN, then an RDN
      /// whose type names the user's kind and whose value is the user's Id.
      /// </summary>
      private string CreateUid(AccessControlledEntity entity, CIObject user)
      {

         // Stays empty when the user is none of the three checked kinds.
         var type = string.Empty;
         if (user is CIUser)
         {
            type = "CIUser";
         }
         else if (user is CIGroup)
         {
            type = "CIGroup";
         }
         else if (user is Org)
         {
            type = "Org";
         }

         // path of entity
         var str = entity.Uid;

         // entity part
         str          = DistinguishedName.AppendRdn(str, "CIAccessControlRule", string.Empty);

         // user part
         str       = DistinguishedName.AppendRdn(str, type, user.Id);
         return str;
      }
   }
}
