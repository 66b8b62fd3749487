/*
 * Maps each key to an ArrayList of values kept in insertion order, on top of a Hashtable, so keys
 * come back in hash order rather than sorted. As an ICollection it counts and enumerates keys,
 * while CopyTo writes out all values, list after list.
 */
using System;
using System.Collections;

namespace MIDFileConverter.Util{

	public class TreeMap : ICollection {

		private Hashtable ht;

		public TreeMap() {
			ht = new Hashtable();
		}

		/// <summary>
		/// The first value for a key creates its list; duplicate values are kept.
		/// </summary>
		public void Add(Object key , Object value) {
			ArrayList al = (ArrayList)ht[key];
			if (al == null) {
				al = new ArrayList();
			}
			al.Add(value);
			if (!(ht.ContainsKey(key))) {
				ht.Add(key , al);
			} else {
				ht[key] = al;
			}
		}

		public Object Get( Object key , int index ) {
			ArrayList al = (ArrayList)ht[key];
			if ((al == null) || (al.Count <= index)) {
				return null;
			} else {
				return al[index];
			}
		}

		public ICollection getAllKeys() {
			return ht.Keys;
		}

		public ArrayList this[Object key] {
			get {
				return (ArrayList)ht[key];
			}
		}

		public void Clear() {
			ht.Clear();
		}

		public bool ContainsKey(Object key) {
			return ht.ContainsKey(key);
		}

		/// <summary>
		/// Returns the first key whose list holds the value, in hash order, or null when none does.
		/// </summary>
		public Object Contains( Object value ) {
			foreach (Object obj in ht.Keys) {
				ArrayList al = (ArrayList)ht[obj];
				if (al.Contains(value)) {
					return obj;
				}
			}
			return null;
		}

		public int CountOf(Object key) {
			ArrayList al = (ArrayList)ht[key];
			if (al == null) {
				return 0;
			}
			return al.Count;
		}

		public bool ContainsOf( Object key , Object value ) {
			ArrayList al = (ArrayList)ht[key];
			if (al == null) {
				return false;
			}
			return al.Contains(value);
		}

		/// <summary>
		/// The key stays present with an empty list, so ContainsKey remains true and the indexer
		/// returns that list.
		/// </summary>
		public void ClearOf( Object key ) {
			ArrayList al = (ArrayList)ht[key];
			if (al == null) {
				return ;
			}
			al.Clear();
			ht[key] = al;
		}

		void ICollection.CopyTo(Array array, int index) {
			foreach (Object obj in ht.Keys) {
				ArrayList al =( ArrayList)ht[obj];
				al.CopyTo(array , index);
				index += al.Count;
			}
		}

		int ICollection.Count {
			get {
				return ht.Count;
			}
		}

		bool ICollection.IsSynchronized {
			get {
				return false;
			}
		}

		Object ICollection.SyncRoot {
			get {
				return null;
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return ht.Keys.GetEnumerator();
		}
	}
}
