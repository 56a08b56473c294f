/*
 * Represents a cloud user that is either a lightweight stub, built from an id and/or name plus an
 * organization, or a fully populated object built from all its fields. A stub starts with
 * IsInitialized false. The first getter that needs unloaded data calls Initialize, which fetches a
 * complete CIUserImpl through CIClient.UserService, by id or, when no id is known, by name and
 * organization. It then copies that user's base data and every field into this instance. Name, Id,
 * Uid and Org fetch only when their own value is missing, while the other getters always call
 * Initialize, which returns at once after the first run.
 */
using System;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Types.V1;
using Org = EvteTo.VimAutomation.Cloud.Types.V1.Org;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   internal class CIUserImpl : CIObjectImpl, CIUserInterop
   {
      /// <summary>
      /// Compared case-insensitively against the name in Initialize to skip the service lookup for
      /// the hidden system account.
      /// </summary>
      public static string SystemUserName = "system";
      private string _id;

      /// <summary>
      /// Pairs this class with the "urn:vcloud:user" type; exposed through the ApiTypeInfo
      /// property.
      /// </summary>
      private static readonly ApiTypeInfo _apiTypeInfo =
         new ApiTypeInfo(typeof (CIUserImpl), "urn:vcloud:user");

      private Nullable<int> _deployedVMCount;
      private Nullable<int> _deployedVMQuota;
      private string _email;
      private User _extensionData;
      private string _fullName;
      private bool _hasGroupRole;
      private string _im;
      private bool _enabled;
      private bool _external;
      private Nullable<bool> _isLDapUser;
      private bool _locked;
      private string _ldapName;
      private Org _org;
      private string _phone;
      private Nullable<int> _storedVMCount;
      private Nullable<int> _storedVMQuota;

      /// <summary>
      /// Stub constructor: description, href and type go to the base as null and are filled in
      /// later by Initialize. The id may be null when the user is known only by name.
      /// </summary>
      public CIUserImpl(string id, string name, Org organization,
         CIClient client)
         : base(id, name, null, "CIUser", null, null, client)
      {
         // Skipping SetId on a null id leaves _id null, and that is what sends Id, Uid and
         // Initialize down the by-name lookup path.
         if (id != null)
         {
            SetId(id);
         }
         _org = organization;

         //The task to fetch info not yet done
         IsInitialized = false;
      }

      /// <summary>
      /// Full constructor for when every value is already known; it marks the object initialized,
      /// so no getter triggers a service call.
      /// </summary>
      public CIUserImpl(string id, string name, string description, string href, string type,
         CIClient client, string fullName, bool enabled, Nullable<int> deployedVmCount,
         Nullable<int> deployedVmQuota, Nullable<int> storedVmCount, Nullable<int> storedVmQuota,
         Nullable<bool> isLDapUser, string email, string phone, string im, bool locked,
         string ldapName, bool external, bool hasGroupRole, Org organization, User extensionData)
         : base(id, name, description, "CIUser", href, type, client)
      {
         _fullName = fullName;
         _enabled = enabled;
         _deployedVMCount = deployedVmCount;
         _deployedVMQuota = deployedVmQuota;
         _storedVMCount = storedVmCount;
         _storedVMQuota = storedVmQuota;
         _isLDapUser = isLDapUser;
         _email = email;
         _phone = phone;
         _im = im;
         _locked = locked;
         _ldapName = ldapName;
         _external = external;
         _hasGroupRole = hasGroupRole;
         _org = organization;
         _extensionData = extensionData;
         // If id is null here, the Id getter still calls Initialize, which returns at once because
         // IsInitialized is already true, so Id stays null.
         SetId(id);
         IsInitialized = true;
      }

      /// <summary>
      /// Keeps _id and the distinguished-name uid in step: the uid is built from the connection id,
      /// the "CIUser" type name and the id, so both must always change together.
      /// </summary>
      protected void SetId(string id)
      {
         _id = id;
         _uid = DistinguishedName.AppendRdn(_connectionId, "CIUser", id);
      }

      #region CIUser Members

      internal static ApiTypeInfo ApiTypeInfo
      {
         [System.Diagnostics.DebuggerStepThrough] get { return _apiTypeInfo; }
      }

      /// <summary>
      /// The setter writes straight to the base without loading, while the getter loads first, so a
      /// stub returns the fetched value.
      /// </summary>
      public override string Href
      {
         internal set { base.Href = value; }
         get
         {
            Initialize();
            return base.Href;
         }
      }

      internal override string Type
      {
         set { base.Type = value; }
         get
         {
            Initialize();
            return base.Type;
         }
      }

      public Nullable<int> StoredVMQuota
      {
         get
         {
            Initialize();
            return _storedVMQuota;
         }
      }

      public Nullable<int> StoredVMCount
      {
         get
         {
            Initialize();
            return _storedVMCount;
         }
      }

      public string IM
      {
         get
         {
            Initialize();
            return _im;
         }
      }

      public Nullable<int> DeployedVMQuota
      {
         get
         {
            Initialize();
            return _deployedVMQuota;
         }
      }

      public Nullable<int> DeployedVMCount
      {
         get
         {
            Initialize();
            return _deployedVMCount;
         }
      }

      public string Phone
      {
         get
         {
            Initialize();
            return _phone;
         }
      }

      /// <summary>
      /// Only a missing organization triggers a fetch, so a stub built with an organization returns
      /// it without any service call, even before other data is loaded.
      /// </summary>
      public Org Org
      {
         get
         {
            if (_org == null)
            {
               Initialize();
            }
            return _org;
         }
      }

      public string LdapName
      {
         get
         {
            Initialize();
            return _ldapName;
         }
      }

      public bool Locked
      {
         get
         {
            Initialize();
            return _locked;
         }
      }

      public Nullable<bool> IsLDapUser
      {
         get
         {
            Initialize();
            return _isLDapUser;
         }
      }

      public bool HasGroupRole
      {
         get
         {
            Initialize();
            return _hasGroupRole;
         }
      }

      public bool External
      {
         get
         {
            Initialize();
            return _external;
         }
      }

      public bool Enabled
      {
         get
         {
            Initialize();
            return _enabled;
         }
      }

      public string FullName
      {
         get
         {
            Initialize();
            return _fullName;
         }
      }

      public string Email
      {
         get
         {
            Initialize();
            return _email;
         }
      }

      public object ExtensionData
      {
         get
         {
            Initialize();
            return _extensionData;
         }
      }

      public override string Name
      {
         get
         {
            if (base.Name == null)
            {
               Initialize();
            }
            return base.Name;
         }
      }

      public override string Id
      {
         get
         {
            if (_id == null)
            {
               Initialize();
            }
            return _id;
         }
      }

      /// <summary>
      /// _id serves as the marker for whether the uid is known, because SetId and CopyData always
      /// assign _id and _uid together.
      /// </summary>
      internal override string Uid
      {
         get
         {
            if (_id == null)
            {
               Initialize();
            }
            return _uid;
         }
      }

      //Override to do object initialization. this initialization is 
      //used by our task framework.
      protected override void Initialize()
      {
         if (IsInitialized)
         {
            return;
         }

         //name system is a hidden system account. Is not supported by CloudAPI
         if (base.Name != null && base.Name.Equals(SystemUserName, StringComparison.OrdinalIgnoreCase))
         {
            // The system account is never fetched; it reports enabled, and every other field keeps
            // its default.
            _enabled = true;
            IsInitialized = true;
            return;
         }

         // The finally sets IsInitialized even when the service call throws, so a failed fetch is
         // not retried. The exception still reaches the first caller, and later getters return
         // whatever the fields held.
         try
         {
            CIUserImpl tempUser;
            // Without an id the user is looked up by name within _org; with an id, by id alone.
            if (_id == null)
            {
               tempUser = CIClient.UserService.CreateUserByName(base.Name, _org);
            }
            else
            {
               tempUser = CIClient.UserService.CreateUserById(_id);
            }
            Initialize(tempUser);
         }
         finally
         {
            IsInitialized = true;
         }
      }

      //private utility function
      private void CopyData(CIUserImpl tempUser)
      {
         // Every user field is overwritten, including _uid and _org, so values given to the stub
         // constructor are replaced by the fetched ones.
         _id = tempUser._id;
         _uid = tempUser._uid;
         _fullName = tempUser._fullName;
         _enabled = tempUser._enabled;

         _deployedVMCount = tempUser._deployedVMCount;
         _deployedVMQuota = tempUser._deployedVMQuota;
         _storedVMCount = tempUser._storedVMCount;
         _storedVMQuota = tempUser._storedVMQuota;
         _isLDapUser = tempUser._isLDapUser;
         _email = tempUser._email;
         _phone = tempUser._phone;
         _im = tempUser._im;
         _locked = tempUser._locked;
         _ldapName = tempUser._ldapName;
         _external = tempUser._external;
         _hasGroupRole = tempUser._hasGroupRole;
         _org = tempUser._org;
         _extensionData = tempUser._extensionData;
      }

      /// <summary>
      /// Base-class data is copied first through base.Initialize, then this class's fields through
      /// CopyData; the parameterless Initialize sets IsInitialized afterwards.
      /// </summary>
      protected void Initialize(CIUserImpl user)
      {
         base.Initialize(user);
         CopyData(user);
      }

      #endregion
   }
}
