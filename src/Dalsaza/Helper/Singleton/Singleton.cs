using UnityEngine;

namespace Dalsaza.Helper.Singleton
{
    /// <summary>
    /// Base of the scene's managers: Instance is the scene's T, made on a new GameObject when there is none.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;
        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = FindObjectOfType<T>(true);
                if (instance == null)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }
    }
}
