// Stand-in (not the real libraries) for the UnityScript and Boo runtime helpers that scripts compiled
// from UnityScript call: the dynamic Array, property lookup and late-bound calls. Boo.Lang is not
// served by any registry; see ENGINE.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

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

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }
		/// <summary>Writes a changed loop value back into a collection of structs; reference items need nothing.</summary>
		public static void Update(IEnumerator e, object newValue) { }
		public static object GetProperty(object target, string name)
		{
			Type type = target.GetType();
			FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public);
			if (field != null) return field.GetValue(target);
			PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
			if (property != null) return property.GetValue(target);
			throw new MissingMemberException(type.Name, name);
		}
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			return Boo.Lang.Runtime.RuntimeServices.Invoke(target, name, args);
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Invoke(object target, string name, object[] args)
		{
			return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, target, args);
		}
		public static object Coerce(object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}
		public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
	}
}
