using System;
using System.Collections.Generic;
using System.Linq;

namespace Linq
{
    /// <summary>
    /// Random picks use UnityEngine.Random, so a seeded run repeats.
    /// </summary>
    public static class LinqExtensions
    {
        /// <summary>
        /// One element at random, or the default when there is none.
        /// </summary>
        public static T Random<T>(this IEnumerable<T> source)
        {
            var list = source as IList<T> ?? source.ToList();
            return list.Count == 0 ? default : list[UnityEngine.Random.Range(0, list.Count)];
        }

        /// <summary>
        /// One element at random among those that match.
        /// </summary>
        public static T Random<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source.Where(predicate).Random();
        }

        /// <summary>
        /// count distinct elements in random order (all of them when there are fewer), as a list.
        /// </summary>
        public static List<T> TakeRandom<T>(this IEnumerable<T> source, int count)
        {
            var list = source.ToList();
            // Fisher-Yates, stopping once the first count places are drawn.
            for (int i = 0; i < list.Count - 1 && i < count; i++)
            {
                int j = UnityEngine.Random.Range(i, list.Count);
                (list[i], list[j]) = (list[j], list[i]);
            }
            if (count < list.Count)
                list.RemoveRange(Math.Max(count, 0), list.Count - Math.Max(count, 0));
            return list;
        }

        /// <summary>
        /// Every pair of an element of first with an element of second (cartesian product).
        /// </summary>
        public static IEnumerable<TResult> Multiply<TFirst, TSecond, TResult>(this IEnumerable<TFirst> first, IEnumerable<TSecond> second, Func<TFirst, TSecond, TResult> selector)
        {
            var seconds = second.ToList();
            return first.SelectMany(a => seconds, selector);
        }
    }
}
