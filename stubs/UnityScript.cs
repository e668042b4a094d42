// Stand-in for UnityScript's Array and Boo's RuntimeServices, which the converted scripts call and
// no package registry serves: only the members that src/ uses.
using System;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    /// <summary>A growable list of boxed values, as UnityScript's Array.</summary>
    public class Array
    {
        readonly List<object> items;

        public Array(params object[] values)
        {
            items = new List<object>(values);
        }

        public int length => items.Count;

        public object this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static int UnboxInt32(object value) => Convert.ToInt32(value);

        /// <summary>Boxed numbers are equal when their values are, whatever their types.</summary>
        public static bool EqualityOperator(object left, object right)
        {
            if (left is IConvertible && right is IConvertible && !(left is string) && !(right is string))
                return Convert.ToDouble(left) == Convert.ToDouble(right);
            return Equals(left, right);
        }
    }
}
