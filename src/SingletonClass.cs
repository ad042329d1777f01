using UnityEngine;

namespace solrezo
{
    /// <summary>
    /// Gives the scene's object of type T as Instance, found the first time it is asked for (and
    /// again after that object is destroyed); null when the scene has none.
    /// </summary>
    public class SingletonClass<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                }

                return _instance;
            }
        }
    }
}
