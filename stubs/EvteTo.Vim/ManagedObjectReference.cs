// Stand-in for the EvteTo.Vim client library: the reference to a server object, written from its callers in this project.
using System;

namespace EvteTo.Vim
{
   /// <summary>Reference to a managed object on the server: its type and its server-side id; "Type-Value" as text.</summary>
   [Serializable]
   public class ManagedObjectReference
   {
      public ManagedObjectReference() { }

      public ManagedObjectReference(string id)
      {
         int i = id.IndexOf('-');
         // A bare name (e.g. "ServiceInstance") names an object whose type and id are that name.
         if (i < 0) { Type = id; Value = id; }
         else { Type = id.Substring(0, i); Value = id.Substring(i + 1); }
      }

      public ManagedObjectReference(string type, string value) { Type = type; Value = value; }

      public string Type { get; set; }

      public string Value { get; set; }

      public override bool Equals(object obj)
      {
         var other = obj as ManagedObjectReference;
         return other != null && other.Type == Type && other.Value == Value;
      }

      public override int GetHashCode() { return ((Type ?? "") + "-" + (Value ?? "")).GetHashCode(); }

      public override string ToString() { return Type + "-" + Value; }

      public static bool operator ==(ManagedObjectReference a, ManagedObjectReference b)
      {
         return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
      }

      public static bool operator !=(ManagedObjectReference a, ManagedObjectReference b) { return !(a == b); }
   }
}
