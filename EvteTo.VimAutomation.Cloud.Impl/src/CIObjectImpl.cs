/*
 * Base for cloud objects that hold an id, name, description, href and media type and fill in the
 * rest on demand. Subclasses override Initialize to fetch a complete copy, then call
 * Initialize(CIObjectImpl) to copy the shared fields, with IsInitialized guarding against repeat
 * fetches. Description runs Initialize before returning, so reading it may cause a server call in
 * a subclass.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using EvteTo.VimAutomation.Cloud.Impl.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;

namespace EvteTo.VimAutomation.Cloud.Impl.V1 {
   internal abstract class CIObjectImpl :
      CIObjectCoreImpl, CIObjectInterop {
      /// <summary>
      /// Defaults to true, so an object counts as loaded until a subclass clears the flag.
      /// </summary>
      private bool _isInitialized = true;

      /// <summary>
      /// Used only by the deserialization process.
      /// </summary>
      protected CIObjectImpl() {
      }

      protected CIObjectImpl(
         string id,
         string name,
         string description,
         string distinguishedNameKey,
         string href,
         string type,
         CIClient client) : base(client) {
         _id = id;
         _name = name;
         // Uid joins the connection id, the kind key and the id, so the same id under two
         // connections gives two distinct Uids.
         _uid = DistinguishedName.AppendRdn(_connectionId, distinguishedNameKey, _id);
         _description = description;
         _href = href;
         _type = type;
      }

      internal virtual string Type {
         get { return _type; }
         set { _type = value; }
      }

      public virtual string Href {
         get { return _href; }
         internal set { _href = value; }
      }

      public virtual string Description {
         get {
            Initialize();
            return _description;
         }
         internal set { _description = value; }
      }

      protected bool IsInitialized {
         get { return _isInitialized; }
         set { _isInitialized = value; }
      }

      /// <summary>
      /// The base version fetches nothing and only marks the object as loaded.
      /// </summary>
      protected virtual void Initialize() {
         if (IsInitialized) {
            return;
         }

         // The members are deserialized. 
         // They are yet to be initialized.
         IsInitialized = true;
      }

      /// <summary>
      /// Copies the shared fields but not the id, which is readonly and keeps its value from
      /// construction.
      /// </summary>
      protected void Initialize(CIObjectImpl ciObject) {
         _name = ciObject._name;
         _description = ciObject._description;
         _href = ciObject._href;
         _type = ciObject._type;
      }

      public override string ToString() {
         // Name is returned without calling Initialize, so this never triggers a fetch.
         return Name;
      }
      #region Implementation of CiObject
      private string _description;
      private string _href;
      private string _type;

      private readonly string _id;
      public virtual string Id {
         get { return _id; }
      }

      private string _name;
      public virtual string Name {
         get { return _name; }
      }
      #endregion
   }
}
