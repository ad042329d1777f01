using UnityEngine;

/// <summary>
/// No state or behaviour; both Unity callbacks are empty.
/// </summary>
public class BossAnubis : MonoBehaviour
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
