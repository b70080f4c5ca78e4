using System.Collections.Generic;

namespace Utilities.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// Shuffles the list in place (Fisher-Yates), so every order is equally likely.
        /// </summary>
        public static void ShuffleList<T>(this List<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int random = UnityEngine.Random.Range(0, i + 1);
                T aux = list[i];
                list[i] = list[random];
                list[random] = aux;
            }
        }
    }
}
