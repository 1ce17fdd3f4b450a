// Stand-in for the Boo and UnityScript runtime helpers that the scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>The "+" of a dynamic language: numbers add, anything else joins as text.</summary>
		public static object op_Addition(object a, object b)
		{
			if (a is string || b is string || a == null || b == null) return Convert.ToString(a) + Convert.ToString(b);
			if (a is IConvertible && b is IConvertible) return Convert.ToDouble(a) + Convert.ToDouble(b);
			return Convert.ToString(a) + Convert.ToString(b);
		}
		public static string op_Addition(string a, string b) { return a + b; }
		public static bool EqualityOperator(object a, object b) { return Equals(a, b) || (a is IConvertible && b is IConvertible && !(a is string) && !(b is string) && Convert.ToDouble(a) == Convert.ToDouble(b)); }
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array a) { return a.Length; }
	}
}
