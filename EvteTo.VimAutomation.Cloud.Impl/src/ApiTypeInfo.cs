/*
 * Holds a CLR type paired with an identifier type name; both are set once by the constructor and
 * are only read afterwards.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   using System;

   internal class ApiTypeInfo
   {
      private readonly Type _powerCliType;
      private readonly string _idTypeName;

      public ApiTypeInfo(Type powerCliType, string idType)
      {
         _powerCliType = powerCliType;
         _idTypeName = idType;
      }

      public Type PowerCliType { get { return _powerCliType; } }

      public string IdTypeName { get { return _idTypeName; } }
   }
}
