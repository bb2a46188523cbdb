// Stand-in for Boo.Lang.Runtime and UnityScript.Lang: the two runtime helpers that the scripts,
// converted from UnityScript, call. The real assemblies ship only inside Unity.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>UnityScript's + with a string: both operands joined as text.</summary>
		public static string op_Addition(object lhs, object rhs)
		{
			return Convert.ToString(lhs, CultureInfo.InvariantCulture) + Convert.ToString(rhs, CultureInfo.InvariantCulture);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		/// <summary>The whole part of a number, as UnityScript's parseInt gives it.</summary>
		public static int parseInt(float value)
		{
			return (int)value;
		}
	}
}
