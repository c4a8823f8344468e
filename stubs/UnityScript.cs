// Stand-in (not the real library) for UnityScript's dynamic Array, which the AI car keeps its
// waypoints in; see ENGINE.md.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable Array: writing at index length appends.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();
		public static implicit operator Array(System.Array source)
		{
			var array = new Array();
			foreach (object item in source) array.items.Add(item);
			return array;
		}
		public int length { get { return items.Count; } }
		public object this[int index]
		{
			get { return items[index]; }
			set { if (index == items.Count) items.Add(value); else items[index] = value; }
		}
		public void Reverse() { items.Reverse(); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
