using UnityEngine;

namespace SOLMEREN.Lib
{
    public class Global
    {
        /// <summary>
        /// Searches the descendants of parent, depth first, for the first one called name and
        /// returns its T, or null.
        /// </summary>
        public static T FindChild<T>(Transform parent, string name) where T : Component
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child.GetComponent<T>();
                }
                T found = FindChild<T>(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
