/*
 * Singleton holding the current tutorial step, which is loaded from and saved to the Data store
 * under Tutorial. Next advances only when called with the current step, and it notifies
 * subscribers through updateAction. AddAction subscribes and immediately reports the current step.
 */
using Dalsaza.Helper.Singleton;
using Dalsaza.SpecialData;
using UnityEngine;
using UnityEngine.Events;

public class TutorialManager : Singleton<TutorialManager>
{
    public Tutorial state;
    public Item[] tutorials;
    [System.Serializable]
    public class Item
    {
        public string name;
    }
    public UnityAction<Tutorial> updateAction;
    public bool showEditor=true;
    public void Init()
    {
        OnEnable();
    }
    public void OnEnable()
    {
        // In the editor, clearing showEditor skips the tutorial by jumping to End.
        if (Application.isEditor)
        {
            if (showEditor)
            {
                state = (Tutorial)Data.instance.GetInt("Tutorial", 0);
            }
            else
            {
                state = Tutorial.End;
            }
        }
        else
        {
            state = (Tutorial)Data.instance.GetInt("Tutorial",0);
        }
        updateAction?.Invoke(state);
    }
    public void Next(Tutorial _state)
    {
        // Calls for any other step are ignored, so repeated or early calls do nothing.
        if (state == _state)
        {
            // At the last step nothing advances: with 5 tutorials, Next at step 4 only logs the
            // event and saves step 4, without notifying subscribers.
            if ((int)_state +1 == tutorials.Length  )
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:" + ((int)_state).ToString()+"_"+_state.ToString());
                print("Edn Tutorial");
            }
            else
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:" + ((int)_state).ToString() + "_" + _state.ToString());
                state  = (Tutorial)((int)_state +1);
                updateAction?.Invoke(state);
            }
            Data.instance.SetInt("Tutorial", (int)state);
        }
    }
    public void AddAction(UnityAction<Tutorial> _action)
    {
        updateAction += _action;
        _action(state);
    }
    public void RemoveAction(UnityAction<Tutorial> _action)
    {
        updateAction -= _action;
    }
}
