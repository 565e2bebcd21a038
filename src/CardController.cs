using UnityEngine;

/// <summary>
/// The cards page, shown only in State.Card.
/// </summary>
public class CardController : StateBase
{
    public GameObject root;

    public void Init()
    {
        root.SetActive(false);
    }

    public override void UpdateAction(GameManager.State _state)
    {
        base.UpdateAction(_state);
        root.SetActive(_state == GameManager.State.Card);
    }
}
