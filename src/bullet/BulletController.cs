using UnityEngine;

namespace solrezo.bullet
{
    /// <summary>
    /// Empty MonoBehaviour.
    /// </summary>
    public class BulletController : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
