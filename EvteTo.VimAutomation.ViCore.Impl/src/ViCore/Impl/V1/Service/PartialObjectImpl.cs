using System;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// An inventory object of which only the id, name and implementing type are known.
   /// </summary>
   internal class PartialObjectImpl : VIObjectImpl, PartialObject
   {
      private readonly Type _type;

      internal PartialObjectImpl(string id, string name, Type type, VimClient client)
         : base(id, name, MoServiceImpl.GetClassInfoForType(type).DistinguishedNameKey, client)
      {
         _type = type;
      }

      public Type Type
      {
         get { return _type; }
      }
   }
}
