using UnityEngine;

namespace SOLMEREN.Lib
{
    /// <summary>
    /// One value kept on a GameObject, such as a list item's index, for its handlers to read back.
    /// </summary>
    public class GameObjectData : MonoBehaviour
    {
        private object mData;

        public object Data
        {
            get { return mData; }
        }

        /// <summary>
        /// Returns the object's GameObjectData, adding one if it has none.
        /// </summary>
        public static GameObjectData Get(GameObject go)
        {
            GameObjectData data = go.GetComponent<GameObjectData>();
            if (data == null)
            {
                data = go.AddComponent<GameObjectData>();
            }
            return data;
        }

        public void SetValue(object value)
        {
            mData = value;
        }
    }
}
