/*
 * Fires inspector events whenever the tutorial step changes: one of inState or notState, and one
 * of tutorialState (step not yet reached) or normalState.
 */
using Dalsaza.Helper.Singleton;
using Dalsaza.SpecialData;
using UnityEngine;
using UnityEngine.Events;

public class TutorialController : MonoBehaviour
{
    public Tutorial state;
    [Header("<")]
    public UnityEvent tutorialState;
    [Header(">=")]
    public UnityEvent normalState;
    [Header("==")]
    public UnityEvent inState;
    [Header("!=")]
    public UnityEvent notState;
    public void  OnEnable()
    {
        // AddAction also calls UpdateState at once, so the events fire on every enable.
        TutorialManager.Instance.AddAction(UpdateState);
    }
    public void OnDisable()
    {

        // Guards against the manager instance being null when this component is disabled.
        if (TutorialManager.Instance != null)
        {
            TutorialManager.Instance.RemoveAction(UpdateState);
        }
    }
    public void UpdateState(Tutorial _state)
    {
        if (state == _state)
        {
            inState?.Invoke();
        }
        else
        {
            notState?.Invoke();
        }
        // With state 3 and the current step at 2, notState and tutorialState fire.
        if (state > _state)
        {
            tutorialState?.Invoke();
        }
        else
        {
            normalState?.Invoke();
        }
    }
}
