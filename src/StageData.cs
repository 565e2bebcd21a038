using Dalsaza.system.Currency;
using Dalsaza.Tool.Upgrade;
using System;
using UnityEngine;

/// <summary>
/// One stage: its upgrades (power: energy per second, hp: base HP), the player's base, both sides'
/// soldiers, the waves and the win reward.
/// </summary>
[CreateAssetMenu(fileName = "Stage ", menuName = "Castle/Stage")]
public class StageData : ScriptableObject
{
    public UpgradeData power;
    public UpgradeData hp;
    public GameObject enviroment;
    public Soldier[] soldiers;
    public Soldier[] enemySoldiers;
    public WaveEnemy[] waves;
    public CurrencyManager.CurrencyNeeded reward;

    [Serializable]
    public class Soldier
    {
        public WaveEnemy.Type type;
        public Characater prefab;
        public float powerNeeded;
        public bool unlock;
    }

    public void Init()
    {
    }

    /// <summary>
    /// Returns null when the side has no soldier of that type.
    /// </summary>
    public Soldier GetSoldier(WaveEnemy.Type _type, bool _enemy)
    {
        Soldier[] list = _enemy ? enemySoldiers : soldiers;
        for (int a = 0; a < list.Length; a++)
        {
            if (list[a].type == _type)
                return list[a];
        }
        return null;
    }
}
