using UnityEngine;

namespace com.almetor.core
{
    /// <summary>
    /// Gets a component, adding it when it is not there yet.
    /// </summary>
    public class MonoBehaviorFactory
    {
        private static GameObject shared;

        /// <summary>
        /// The component on a hidden GameObject shared by such calls. A component may destroy that
        /// object (LinkCommunityScript does); the next call then makes a new one.
        /// </summary>
        public static T getInstance<T>() where T : MonoBehaviour
        {
            if (shared == null)
            {
                shared = new GameObject("MonoBehaviorFactory");
                shared.hideFlags = HideFlags.HideAndDontSave;
                Object.DontDestroyOnLoad(shared);
            }
            return getInstance<T>(shared);
        }

        /// <summary>
        /// The component on go.
        /// </summary>
        public static T getInstance<T>(GameObject go) where T : MonoBehaviour
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }
    }
}
