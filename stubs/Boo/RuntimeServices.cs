// Stands in for the Boo runtime helpers (Boo.Lang.Runtime.RuntimeServices) that decompiled
// UnityScript calls for casts, string joins and equality; also gives `using Boo.Lang;` a namespace.
using System;
using System.Collections;

namespace Boo.Lang
{
    internal static class Namespace
    {
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value))
                return value;
            if (toType == typeof(string))
                return value.ToString();
            if (toType == typeof(UnityScript.Lang.Array) && value is IEnumerable)
            {
                UnityScript.Lang.Array array = new UnityScript.Lang.Array();
                foreach (object item in (IEnumerable)value)
                    array.Add(item);
                return array;
            }
            if (IsNumber(value) && (toType.IsPrimitive || toType == typeof(decimal)))
                return Convert.ChangeType(value, toType);
            throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
        }

        public static string op_Addition(string lhs, string rhs)
        {
            return lhs + rhs;
        }

        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }

        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == rhs)
                return true;
            if (lhs == null || rhs == null)
                return false;
            if (IsNumber(lhs) && IsNumber(rhs))
                return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            return lhs.Equals(rhs);
        }

        static bool IsNumber(object value)
        {
            return value is IConvertible && (value.GetType().IsPrimitive || value is decimal)
                && !(value is bool) && !(value is char);
        }
    }
}
