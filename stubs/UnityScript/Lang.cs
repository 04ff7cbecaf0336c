// Stands in for the UnityScript runtime library (UnityScript.Lang): the script language's
// growable Array, its parseInt builtin and the loop helpers that decompiled for-in loops call.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        internal readonly List<object> items = new List<object>();

        public Array()
        {
        }

        public Array(params object[] values)
        {
            items.AddRange(values);
        }

        public static implicit operator Array(System.Array values)
        {
            Array array = new Array();
            foreach (object value in values)
                array.items.Add(value);
            return array;
        }

        public int length
        {
            get { return items.Count; }
        }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public int Add(object value)
        {
            items.Add(value);
            return items.Count;
        }

        public int Push(object value)
        {
            items.Add(value);
            return items.Count;
        }

        public string Join(string separator)
        {
            return string.Join(separator, items);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public override string ToString()
        {
            return Join(",");
        }
    }

    public static class UnityBuiltins
    {
        // The integer at the start of the text (after blanks and a sign); 0 when there is none.
        public static int parseInt(string value)
        {
            int i = 0;
            while (i < value.Length && char.IsWhiteSpace(value[i]))
                i++;
            bool negative = i < value.Length && value[i] == '-';
            if (i < value.Length && (value[i] == '-' || value[i] == '+'))
                i++;
            int result = 0;
            for (; i < value.Length && value[i] >= '0' && value[i] <= '9'; i++)
                result = result * 10 + (value[i] - '0');
            return negative ? -result : result;
        }
    }

    public static class UnityRuntimeServices
    {
        // Walks a list by index so that Update can write the current element back.
        class ListEnumerator : IEnumerator
        {
            internal readonly IList list;
            internal int index = -1;

            internal ListEnumerator(IList list)
            {
                this.list = list;
            }

            public object Current
            {
                get { return list[index]; }
            }

            public bool MoveNext()
            {
                return ++index < list.Count;
            }

            public void Reset()
            {
                index = -1;
            }
        }

        public static IEnumerator GetEnumerator(object value)
        {
            if (value is Array)
                return new ListEnumerator(((Array)value).items);
            if (value is IList)
                return new ListEnumerator((IList)value);
            if (value is IEnumerable)
                return ((IEnumerable)value).GetEnumerator();
            return new object[] { value }.GetEnumerator();
        }

        public static void Update(IEnumerator enumerator, object newValue)
        {
            ListEnumerator listEnumerator = enumerator as ListEnumerator;
            if (listEnumerator != null)
                listEnumerator.list[listEnumerator.index] = newValue;
        }
    }
}
