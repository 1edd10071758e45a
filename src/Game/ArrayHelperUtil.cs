using System;
using System.Collections.Generic;
using System.Linq;

namespace Game
{
    public class ArrayHelperUtil
    {
        /// <summary>
        /// Sorts the list in place by key; items with equal keys keep their order.
        /// </summary>
        public static void OrderBy5<T, TKey>(List<T> list, Func<T, TKey> keySelector)
        {
            List<T> sorted = list.OrderBy(keySelector).ToList();
            list.Clear();
            list.AddRange(sorted);
        }
    }
}
