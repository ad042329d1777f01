using System;
using System.Collections.Generic;
using FullSerializer;
using solrezo.DataManager;
using solrezo.model;
using UnityEngine;

namespace solrezo.BaseController
{
    /// <summary>
    /// In-app purchase wrapper: one tariff per pack of the in-app data and per money pack of the
    /// game config, purchases go through the store, and a paid purchase raises OnIapSuccess with
    /// its tariff.
    /// </summary>
    public class IAPMoneyController
    {
        private static IAPMoneyController instance;

        public event Action<Tariff> OnIapSuccess;

        public List<Tariff> AllPackageIAP = new List<Tariff>();

        public static IAPMoneyController Instance()
        {
            if (instance == null)
            {
                instance = new IAPMoneyController();
                ListInAppIAPSave listInApp = FileUtils.LoadJsonFile<ListInAppIAPSave>(new fsSerializer(), "BonusPack");
                foreach (InAppModel pack in listInApp.listInAppModel)
                {
                    instance.AllPackageIAP.Add(new Tariff(pack.packID, pack.packName, pack.priceUSD, pack.coins, pack.gem, 0, 0, pack.storePackName));
                }
                foreach (IapItem item in GameDataManager.GetInstance().gameConfig.iapItems)
                {
                    instance.AllPackageIAP.Add(new Tariff(0, item.storeId, 0, item.numCoins, item.numbDiamond, item.numbEnergy, 0, item.storeId));
                }
            }
            return instance;
        }

        public void BuyConsumable(string productId)
        {
            Tariff tariff = AllPackageIAP.Find(t => t.getProducId() == productId);
            if (tariff == null || !AppStore.StoreStandIn.Purchase(productId))
            {
                Debug.Log("Purchase failed: " + productId);
                return;
            }
            OnIapSuccess?.Invoke(tariff);
        }
    }
}
