using Dalsaza.Tool.Upgrade;
using UnityEngine;

/// <summary>
/// The upgrade page, shown only in State.Upgrade: the current stage's power and base HP upgrades.
/// </summary>
public class Upgrade : StateBase
{
    public GameObject root;
    public UpgradeSingle power;
    public UpgradeSingle hp;

    public void Init()
    {
        power.data = GameManager.timeLine.now.nowStage.power;
        hp.data = GameManager.timeLine.now.nowStage.hp;
        power.Init();
        hp.Init();
    }

    public override void UpdateAction(GameManager.State _state)
    {
        base.UpdateAction(_state);
        root.SetActive(_state == GameManager.State.Upgrade);
        if (_state == GameManager.State.Upgrade)
            Init();
    }
}
