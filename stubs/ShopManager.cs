// Stand-in for the store's billing (Dalsaza.system.Shop.ShopManager): no store here, so nothing is paid.
using UnityEngine;
using UnityEngine.Events;

namespace Dalsaza.system.Shop
{
    public class ShopManager
    {
        static ShopManager instance;
        public static ShopManager Instance => instance ??= new ShopManager();
        /// Set by a test to have purchases paid.
        public bool pay;

        public void StartMarket() => Debug.Log("Shop: market started");
        public void StopMarket() => Debug.Log("Shop: market stopped");
        public void Purchuse(string _product, UnityAction _onPaid)
        {
            Debug.Log("Shop: " + _product + (pay ? " paid" : " not paid (no store)"));
            if (pay) _onPaid();
        }
    }
}
