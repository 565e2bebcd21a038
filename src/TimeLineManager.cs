/*
 * Picks the current timeline from a saved index wrapped modulo length; for example index 5 with 3
 * timelines picks times[2]. Init must run first, since it sets length and passes "TimeLine" to the
 * index's Init. NextTimeLine only increments the stored value.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Dalsaza.Tool.Number;
using UnityEngine;
using UnityEngine.UI;
using static Dalsaza.Tool.Number.Number.SaveNumber;

public class TimeLineManager : MonoBehaviour
{
    [Header("-> TimeLine")]
    public Number.SaveNumber indexTimeLine;
    public TimeLine[] times;

    public int length;

    public string saveString => indexTimeLine.value.ToString() +"__" + now.indexStage.value.ToString();
    public TimeLine now => times[indexTimeLine.GetInt % length];
    public StageData nowStage => times[indexTimeLine.GetInt % length].nowStage;

    public void Init()
    {
        length = times.Length;
        indexTimeLine.Init("TimeLine");
        
        for (int a = 0; a < times.Length; a++)
        {
            times[a].Init();
        }
        now.UpdateShower();
    }

    internal void WinWave()
    {
        now.WinWave();
    }
    internal void NextTimeLine()
    {
        indexTimeLine.value++;
    }
}
