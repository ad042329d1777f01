/*
 * Records whether the play area is being held down, and exposes it through a static instance that
 * Start registers.
 */
using UnityEngine;

public class InGameAreaClick : MonoBehaviour
{
    static InGameAreaClick instance;


    /// <summary>
    /// MainHeroIngame.Attack does nothing while this is true.
    /// </summary>
    public bool isHoldDown;

    public static InGameAreaClick GetInstance()
    {
        return instance;
    }

    void Start()
    {
        instance = this;

    }

    public void OnHoldDownTouch()
    {
        isHoldDown = true;
    }

    public void OnReleaseTouch()
    {
        isHoldDown = false;
    }
}
