using BreakInfinity;
using System;
using UnityEngine;

/// <summary>
/// One enemy wave: the enemy base, its HP and the units it sends.
/// </summary>
[CreateAssetMenu(fileName = "Wave ", menuName = "Castle/Wave")]
public class WaveEnemy : ScriptableObject
{
    public enum Type { Soldier_01, Soldier_02, Soldier_03 }
    public GameObject baseObj;
    public BigDouble hp;
    public Spawn[] spawns;

    [Serializable]
    public class Spawn
    {
        public Type type;
        public float delay;
        public int count;
    }
}
