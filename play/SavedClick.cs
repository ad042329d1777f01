using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// A prefab button's saved OnClick entry: calls a method without arguments on a script of the
    /// same prefab. Instantiate copies it with the target remapped, so each copy calls its own.
    /// </summary>
    public class SavedClick : MonoBehaviour
    {
        public MonoBehaviour target;
        public string method;

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() => target.GetType().GetMethod(method, System.Type.EmptyTypes).Invoke(target, null));
        }
    }
}
