/*
 * A buyable additive entry. Buy checks the factory coin balance against BuyCost. It then unlocks
 * the additive with this ID in the milk tea or coffee data, depending on shop type, and spends the
 * coins. Next it updates the matching factory's reward display, plays a money splash, logs
 * analytics and sends OnAdditiveFresh.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class UI_AdditiveItem : TMonoSingleton<UI_AdditiveItem>
    {

        public Image BG;
        public int ID;
        public Text txt_Intrduc;
        public Text txt_Buy;
        public Button btn_Buy;
        public Image img_Locked;
        public BigInteger BuyCost;
        public Image Icon;
        public Transform EffectParent;

        public void Buy()
        {
            BigInteger coinCount = new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin));
            // With too few coins it returns before any sound, unlock or spend.
            if (coinCount < BuyCost)
            {
                return;
            }
            AudioMgr.S.PlaySound("s_LeveUp_01", false, null);

            if (GameCtrl.S.FactoryType == (int)EShopType.MilkTea)
                DataClassHandler<GameData>.data.AddtiveData.UnlockAdditive(ID);

            else if (GameCtrl.S.FactoryType == (int)EShopType.CoffeeShop)
                DataClassHandler<GameData>.data.AddtiveCoffeeData.UnlockCoffeeAdditive(ID);

            DataClassHandler<GameData>.data.CostCoin(BuyCost, GameCtrl.S.FactoryCoin);
            // IDs start at 1, so ID 3 updates FactoryList[2].
            GameCtrl.S.FactoryList[ID - 1].OnUpdateUIReward();

            PlayMoneyEffect(EffectParent);
            DataAnalysisMgr.S.CustomEvent("AddictiveUse", ID.ToString());
            DataAnalysisMgr.S.CustomEvent("MediaBuy_AddictiveBuy", "0");
            EventSystem.S.Send(EventID.OnAdditiveFresh, ID);
        }

        void PlayMoneyEffect(Transform parnt)
        {
            Transform effect = UnityExtensions.LoadRes("money_splash").transform;
            effect.SetParent(parnt);

            effect.localPosition = Vector3.zero;
            // Placed at the parent's local origin and scaled by 60 on each axis after parenting.
            effect.localScale = new Vector3(60, 60, 60);

        }

    }
}
