/*
 * Mutable list of Link views behind ICollection, with implicit conversions to and from Link arrays
 * so that it can stand where an array is expected. Get and GetAll filter by type and relation in
 * the same case-insensitive way, and a null or empty filter matches any value. Get also requires
 * at most one match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Views.Resources;
namespace EvteTo.VimAutomation.Cloud.Views {
 
   public class LinkCollection : ICollection<Link> {
      private readonly List<Link> _linkList;
      /// <summary>
      /// The array's elements are copied into a new list, so later changes to the array do not
      /// reach the collection; a null array gives an empty collection.
      /// </summary>
      public LinkCollection(Link [] link) {
         if (link != null) {
            this._linkList = new List<Link>(link);
         } else {
            this._linkList = new List<Link>();
         }
      }
      public LinkCollection() : this(null) {
      }
      public void Add(Link item) {
         this._linkList.Add(item);
      }
      public void Clear() {
         this._linkList.Clear();
      }
      public bool Contains(Link item) {
         return this._linkList.Contains(item);
      }
      public void CopyTo(Link[] array, int arrayIndex) {
         this._linkList.CopyTo(array, arrayIndex);
      }
      public bool Remove(Link item) {
         return this._linkList.Remove(item);
      }
      public int Count {
         get { return this._linkList.Count; }
      }
      public bool IsReadOnly {
         get { return false; }
      }


     
      IEnumerator<Link> IEnumerable<Link>.GetEnumerator() {
         return this._linkList.GetEnumerator();
      }
      public IEnumerator GetEnumerator() {
         return (this as IEnumerable<Link>).GetEnumerator(); 
      }
      /// <summary>
      /// Unlike the constructor, this conversion turns a null array into null, not into an empty
      /// collection.
      /// </summary>
      public static implicit operator LinkCollection(Link[] link) {
         if (link == null) {
            return null;
         } else {
            return new LinkCollection(link);
         }
      }

      /// <summary>
      /// ToArray returns a new array, so editing that array does not change the collection.
      /// </summary>
      public static implicit operator Link[](LinkCollection link) {
         if (link == null) {
            return null;
         } else {
            return link._linkList.ToArray();
         }
      }

      public int Length {
         get { return this._linkList.Count; }
      }

      public Link this[int key] {
         get {
            return this._linkList[key];
         }
         set {
            this._linkList[key] = value;
         }
      }

      /// <summary>
      /// Returns null when nothing matches and throws InvalidOperationException on a second match.
      /// For example, with links whose Rel values are "edit" and "EDIT", Get(null, "edit") throws,
      /// while GetAll returns both links.
      /// </summary>
      public Link Get(string type, string relation) {
        Link exampleFound = null;
        foreach (Link link in _linkList) {
          if ((string.IsNullOrEmpty(type) || type.Equals(link.Type, StringComparison.OrdinalIgnoreCase))
             && (string.IsNullOrEmpty(relation) || relation.Equals(link.Rel, StringComparison.OrdinalIgnoreCase))) {
            if (exampleFound != null) {
              throw new InvalidOperationException(Strings.Views_LinkCollection_Get_MultipleLinksFound);
            }
            exampleFound = link;
          }
        }
        return exampleFound;
      }

      public List<Link> GetAll(string type, string relation) {
        List<Link> linksFound = new List<Link>();
        foreach (Link link in _linkList) {
          if ((string.IsNullOrEmpty(type) || type.Equals(link.Type, StringComparison.OrdinalIgnoreCase))
             && (string.IsNullOrEmpty(relation) || relation.Equals(link.Rel, StringComparison.OrdinalIgnoreCase))) {
            linksFound.Add(link);
          }
        }
        return linksFound;
      }

      /// <summary>
      /// Returns the first link the predicate accepts, or null when none does.
      /// </summary>
      public Link Find(Predicate<Link> match) {
        return this._linkList.Find(match);
      }
   }
}
