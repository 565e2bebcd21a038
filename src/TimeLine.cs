using Dalsaza.Tool.Number;
using RTLTMPro;
using System;
using UnityEngine;

/// <summary>
/// A timeline of stages: the chosen stage, the furthest stage reached and the wave, all saved under
/// keys made from name.
/// </summary>
[Serializable]
public class TimeLine
{
    public string name;
    public StageData[] stages;
    public Number.SaveNumber indexStage;
    public Number.SaveNumber reachedStage;
    public Number.SaveNumber indexWave;
    public RTLTextMeshPro stage_txt;

    public StageData nowStage => stages[indexStage.value];
    public WaveEnemy nowWave => nowStage.waves[indexWave.value];
    public bool ChekNext => indexStage.value < reachedStage.value;
    public bool ChekPrev => indexStage.value > 0;

    //------------------------------------------

    public void Init()
    {
        indexStage.Init("Stage_" + name);
        reachedStage.Init("StageReached_" + name);
        indexWave.Init("Wave_" + name);
    }

    public void UpdateShower()
    {
        stage_txt.text = "Stage " + (indexStage.value + 1) + " - Wave " + (indexWave.value + 1);
        GameManager.mainMenu.UpdateWave();
        GameManager.level.UpdateBase();
    }

    /// <summary>
    /// Next wave; after the stage's last wave the next stage, after the last stage the first one
    /// and the next timeline.
    /// </summary>
    public void WinWave()
    {
        indexWave.value++;
        if (indexWave.value >= nowStage.waves.Length)
        {
            indexWave.value = 0;
            indexStage.value++;
            if (indexStage.value >= stages.Length)
            {
                indexStage.value = 0;
                GameManager.timeLine.NextTimeLine();
            }
            else if (indexStage.value > reachedStage.value)
            {
                reachedStage.value = indexStage.value;
            }
        }
        GameManager.timeLine.now.UpdateShower();
    }

    //------------------------------------------ Choice

    /// <summary>
    /// A chosen stage starts at its first wave.
    /// </summary>
    public void NextStage()
    {
        indexStage.value = Mathf.Min(indexStage.value + 1, reachedStage.value);
        indexWave.value = 0;
        UpdateShower();
    }

    public void PrevStage()
    {
        indexStage.value = Mathf.Max(indexStage.value - 1, 0);
        indexWave.value = 0;
        UpdateShower();
    }
}
