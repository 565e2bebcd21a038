using BreakInfinity;
using Dalsaza.system.Currency;
using UnityEngine;

namespace Dalsaza.Tool.Upgrade
{
    /// <summary>
    /// Levels of values bought one after another; the level reached is saved under "Upgrade_"+name.
    /// </summary>
    public class UpgradeData : ScriptableObject
    {
        [System.Serializable]
        public class Value
        {
            public string name;
            public BigDouble value;
        }

        [System.Serializable]
        public class Level
        {
            public Value[] values;
            public CurrencyManager.CurrencyNeeded price;
        }

        public Level[] levels;

        public int index
        {
            get => Data.instance.GetInt("Upgrade_" + name);
            set => Data.instance.SetInt("Upgrade_" + name, value);
        }
        public Level nowLevel => levels[index];
        public Level nextLevel => index + 1 < levels.Length ? levels[index + 1] : null;

        // Buys the next level when its price can be paid.
        public bool Upgrade()
        {
            if (nextLevel == null || !nextLevel.price.Use("Upgrade", name))
                return false;
            index++;
            return true;
        }
    }
}
