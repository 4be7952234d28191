using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ixroto
{
    public static class Arrays
    {
        /// <summary>
        /// Like ANY
        /// </summary>
        /// <typeparam name="T" />
        /// <returns></returns>
        public static bool Exists<T>(IEnumerable<T> _List, Predicate<T> _comparer)
        {
            // Stops at the first item that satisfies the predicate; an empty sequence gives false.
            foreach (var item in _List)
            {
                if (_comparer(item))
                    return true;
            }
            return false;
        }

        public static string convertToString<T>(this IEnumerable<T> array)
        {
            // Every item, including the last, is followed by the separator, so {1,2} becomes
            // "1,2," and an empty sequence gives "".
            return convertToString<T>(array, ",");
        }

        public static string[][] split(string[] stringArray, char spec)
        {
            string[][] r = new string[stringArray.Length][];
            for (int i = 0; i < stringArray.Length; i++)
            {
                // Separators at both ends are trimmed first, so ",a,b," splits into {"a","b"} with
                // no empty edge entries.
                r[i] = stringArray[i].Trim(spec).Split(spec);
            }
            return r;
        }

        public static string convertToString<T>(this IEnumerable<T> array, string spliter)
        {
            StringBuilder sb = new StringBuilder();
            foreach (T item in array)
            {
                // Null items are written as the text "null" rather than skipped, so positions in
                // the output still line up with the input.
                if (item == null)
                {
                    sb.Append("null" + spliter);
                    continue;
                }
                sb.Append(item.ToString() + spliter);
            }
            return sb.ToString();
        }

        public static System.Array subarr(System.Array sourceArray, int start, int length)
        {
            // The copy keeps the source element type, so an int[] gives an int[]; start plus
            // length beyond the source makes Array.Copy throw.
            Type elementType = sourceArray.GetType().GetElementType();
            System.Array destinationArray = System.Array.CreateInstance(elementType, length);
            System.Array.Copy(sourceArray, start, destinationArray, 0, length);
            return destinationArray;

        }

        /// <summary>
        /// Will find a empty (with the type default parameter) space, if found will put the item there
        /// else put it in a new place - and return the index of this item
        /// </summary>
        /// <typeparam name="T">The type of the items in the list</typeparam>
        /// <param name="items">the list</param>
        /// <param name="item">The object</param>
        /// <returns>The new index of the object</returns>
        public static int putToNextFreePlace<T>(T item, IList<T> items)
        {
            // A slot holding default(T) (null, or 0 for numbers) counts as free and is reused
            // first, so a real zero value can be overwritten.
            int indexOf = items.IndexOf(default(T));

            if (indexOf == -1)
            {
                items.Add(item);
                return items.Count - 1;
            }
            else
            {
                items[indexOf] = item;
                return indexOf;
            }

        }

    }
}
