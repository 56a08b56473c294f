using System;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Sdk.Util10
{
   /// <summary>
   /// Base of the objects of a server: an id unique on its connection, a name, and the Uid built
   /// from the connection's DN, the object's kind (distinguished name key) and the id.
   /// </summary>
   public class VIObjectImpl : VIObjectInterop, VIObject
   {
      protected string _id;
      protected string _name;
      protected string _distinguishedNameKey;
      protected string _connectionId;

      public VIObjectImpl(string id, string name, string distinguishedNameKey, string connectionId)
      {
         _id = id;
         _name = name;
         _distinguishedNameKey = distinguishedNameKey;
         _connectionId = connectionId;
      }

      public virtual string Id
      {
         get { return _id; }
      }

      public virtual string Name
      {
         get { return _name; }
      }

      public virtual string Uid
      {
         get { return DistinguishedName.AppendRdn(_connectionId, _distinguishedNameKey, _id); }
      }

      /// <summary>
      /// Distinguished name of the object's connection.
      /// </summary>
      public string ConnectionId
      {
         get { return _connectionId; }
      }

      public virtual T ConvertToVersion<T>()
      {
         return (T)(object)this;
      }

      public virtual bool IsConvertableTo(Type toType)
      {
         return toType.IsInstanceOfType(this);
      }

      public override string ToString()
      {
         return Name;
      }
   }
}
