// Stand-in for Boo's runtime library (Boo.Lang), which no package registry serves. It holds only
// the namespaces that the converted scripts import and the one member that they call.
using System;

namespace Boo.Lang
{
	// Holds the namespace Boo.Lang that the scripts import; they use nothing in it.
	internal static class NamespaceMarker
	{
	}
}

namespace Boo.Lang.Runtime.DynamicDispatching
{
	// Holds the namespace that the scripts import; they use nothing in it.
	internal static class NamespaceMarker
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>
		/// Converts a value to the given type: a value that already is of that type, or null, comes
		/// back as it is; a convertible value is converted; anything else throws.
		/// </summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
			{
				return value;
			}
			if (value is IConvertible)
			{
				return Convert.ChangeType(value, toType);
			}
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType + ".");
		}
	}
}
