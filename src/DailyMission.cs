using System;
using UnityEngine;

/// <summary>
/// Today's mission counts, kept in Data under "Mission_" + mission; a new day starts them at zero.
/// </summary>
public class DailyMission : MonoBehaviour
{
    public enum Mission { Spawn_FirtsSoldier, Spawn_SecondSoldier, Spawn_ThirdSoldier, Spawn_Units }

    public void Init()
    {
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        if (Data.instance.GetString("Mission_Day") != today)
        {
            foreach (Mission m in Enum.GetValues<Mission>())
                Data.instance.SetInt("Mission_" + m, 0);
            Data.instance.SetString("Mission_Day", today);
        }
    }

    public void Use(Mission _mission)
    {
        Data.instance.SetInt("Mission_" + _mission, Data.instance.GetInt("Mission_" + _mission) + 1);
    }
}
