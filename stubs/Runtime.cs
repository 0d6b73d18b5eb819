// Script runtime stand-in (UnityScript.Lang and Boo.Lang.Runtime): the few helpers of the engine's
// script runtime that the scripts call. The engine is not on this machine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		List<object> items = new List<object>();

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public void Push(object item) { items.Add(item); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static float UnboxSingle(object value) { return Convert.ToSingle(value); }
		public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
		// Boxed numbers are equal by value.
		public static bool EqualityOperator(object a, object b)
		{
			if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return Equals(a, b);
		}
	}
}
