/*
 * Mutable list of XmlAttribute objects, with implicit conversions to and from XmlAttribute arrays,
 * following the same pattern as LinkCollection. Attributes added by prefix, name, namespace and
 * value are created through one static XmlDocument shared by every instance, because XmlAttribute
 * objects are created through a document.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views {
   public class XmlAttributeCollection : ICollection<XmlAttribute> {
      private readonly List<XmlAttribute> _attributeList;
      /// <summary>
      /// Attributes created here have this shared document as their OwnerDocument, not any document
      /// they are later written into.
      /// </summary>
      private static readonly XmlDocument _xmlDoc = new XmlDocument();
      /// <summary>
      /// Copies the array's elements into a new list; a null array yields an empty collection.
      /// </summary>
      public XmlAttributeCollection(XmlAttribute[] attributeList) {
         this._attributeList = new List<XmlAttribute>();
         if (attributeList!=null) {
            this._attributeList.AddRange(attributeList);
         }
      }
      public XmlAttributeCollection() : this(null) {
      }
      public void Add(XmlAttribute item) {
         this._attributeList.Add(item);
      }

      /// <summary>
      /// For example, Add("p", "a", "urn:x", "1") appends an attribute with prefix p and local name
      /// a in namespace urn:x, whose value is 1.
      /// </summary>
      public void Add(string prefix, string localName, string namespaceUri, string value) {
         var attr = _xmlDoc.CreateAttribute(prefix, localName, namespaceUri);
         attr.Value = value;
         this.Add(attr);
      }
      public void Clear() {
         this._attributeList.Clear();
      }
      public bool Contains(XmlAttribute item) {
         return this._attributeList.Contains(item);
      }
      public void CopyTo(XmlAttribute[] array, int arrayIndex) {
         this._attributeList.CopyTo(array, arrayIndex);
      }
      public bool Remove(XmlAttribute item) {
         return this._attributeList.Remove(item);
      }
      public int Count {
         get { return this._attributeList.Count; }
      }
      public bool IsReadOnly {
         get { return false; }
      }

      IEnumerator<XmlAttribute> IEnumerable<XmlAttribute>.GetEnumerator() {
         return this._attributeList.GetEnumerator();
      }
      public IEnumerator GetEnumerator() {
         return (this as IEnumerable<XmlAttribute>).GetEnumerator();
      }
      /// <summary>
      /// A null array converts to null, unlike the constructor, which would give an empty
      /// collection.
      /// </summary>
      public static implicit operator XmlAttributeCollection(XmlAttribute[] attributeList) {
         if (attributeList == null) {
            return null;
         } else {
            return new XmlAttributeCollection(attributeList);
         }
      }
      /// <summary>
      /// ToArray returns a new array, so changing that array does not change the collection.
      /// </summary>
      public static implicit operator XmlAttribute[](XmlAttributeCollection attributeList) {
         if (attributeList == null) {
            return null;
         } else {
            return attributeList._attributeList.ToArray();
         }
      }

      public int Length {
         get { return this._attributeList.Count; }
      }

      public XmlAttribute this[int key] {
         get {
            return this._attributeList[key];
         }
         set {
            this._attributeList[key] = value;
         }
      }

      public XmlAttribute Find(System.Predicate<XmlAttribute> match) {
         return this._attributeList.Find(match);
      }
   }
}
