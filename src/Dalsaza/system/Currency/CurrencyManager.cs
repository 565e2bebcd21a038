/*
 * Keeps each currency's balance as invariant-culture text in Data under "Currency_"+type, with
 * start as the default for a fresh save. Every set through Currency.value saves the balance and
 * redraws that currency's texts, and Awake draws all of them once. Prices and rewards are
 * CurrencyNeeded amounts: Use checks and subtracts, and AddCurrency adds, both through that
 * setter. Lookups go through Get by type.
 */
using BreakInfinity;
using Dalsaza.Helper.Singleton;
using RTLTMPro;
using System.Globalization;
using UnityEngine;

namespace Dalsaza.system.Currency
{
    /// <summary>
    /// The player's currencies: each saved in Data, shown on its texts, spent and earned.
    /// </summary>
    public class CurrencyManager : Singleton<CurrencyManager>
    {
        public enum Type { Coin, Merge_Coin, Cup }

        [System.Serializable]
        public class CurrencyName
        {
            public Type type;
            public Sprite GetSprite => Instance.Get(type).icon;
        }

        /// <summary>
        /// An amount of one currency: a price or a reward.
        /// </summary>
        [System.Serializable]
        public struct CurrencyNeeded
        {
            public Type type;
            public BigDouble count;
            /// <summary>
            /// Parses the saved text on every read, so nothing is cached.
            /// </summary>
            public BigDouble nowValue => Instance.Get(type).value;
            public bool Available => nowValue >= count;

            /// <summary>
            /// When the balance is short this returns false and changes nothing; otherwise count is
            /// subtracted and saved, so a balance of 100 and a count of 30 give true and 70.
            /// </summary>
            public bool Use(string _itemType, string _itemId)
            {
                if (!Available)
                    return false;
                Instance.Get(type).value -= count;
                return true;
            }
        }

        [System.Serializable]
        public class Currency
        {
            public Type type;
            public Sprite icon;
            public BigDouble start;
            public RTLTextMeshPro[] showers;

            // Saved under "Currency_"+type; a new save starts at start.
            public BigDouble value
            {
                // Using the invariant culture on both sides keeps the text readable across
                // locales, so 2.5 is never stored as 2,5.
                get => double.Parse(Data.instance.GetString("Currency_" + type, start.ToDouble().ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
                set
                {
                    Data.instance.SetString("Currency_" + type, value.ToDouble().ToString(CultureInfo.InvariantCulture));
                    Show();
                }
            }

            public void Show()
            {
                for (int a = 0; a < showers.Length; a++)
                    showers[a].text = value.ToString();
            }
        }

        public Currency[] currencies;

        //------------------------------------------

        private void Awake()
        {
            for (int a = 0; a < currencies.Length; a++)
                currencies[a].Show();
        }

        public Currency Get(Type _type)
        {
            // Array.Find returns the first entry of that type, or null when none is configured.
            return System.Array.Find(currencies, c => c.type == _type);
        }

        public void AddCurrency(CurrencyNeeded _value, Vector3 _from, string _itemType, string _itemId, int _icons)
        {
            Get(_value.type).value += _value.count;
            Debug.Log("Currency " + _value.type + " +" + _value.count + " (" + _itemType + "/" + _itemId + ") = " + _value.nowValue);
        }
    }
}
