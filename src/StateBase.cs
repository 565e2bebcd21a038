/*
 * Base for components that react to GameManager's state broadcast, subscribing UpdateAction only
 * while enabled.
 */
using UnityEngine;

public class StateBase : MonoBehaviour
{
    public virtual void OnEnable()
    {
        GameManager.AddAction(UpdateAction);
    }

    public virtual void OnDisable()
    {
        GameManager.RemoveAction(UpdateAction);
    }

    public virtual void UpdateAction(GameManager.State _state)
    {

    }
} // class end
