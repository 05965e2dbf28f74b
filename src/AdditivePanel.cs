/*
 * Lists the purchasable additives for the current factory, juice or coffee. Prices and bought
 * flags come from that factory's additive table, and unlock state comes from its factory table.
 * OnOpen builds one UI_AdditiveItem per record, wires its buy button, decides whether its locked
 * overlay and buy button show, then reorders the rows. OnAdditiveFresh, registered for the panel's
 * open lifetime, re-locks rows the player cannot afford and hides the buy button of a just-bought
 * additive. Vertical scrolling stays off until the show animation completes.
 */
using DG;
using Qarth;
using System.Collections.Generic;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class AdditivePanel : AbstractAnimPanel
    {
        [SerializeField]
        private RectTransform m_ChildRoot;
        [SerializeField]
        private Button btn_Back;
        [SerializeField]
        private ScrollRect m_scrollrect;
        private List<UI_AdditiveItem> Items;
        private ResLoader m_Loader;
        [SerializeField]
        private Image img_BG;
        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            img_BG.sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "AdditivePanel_BG_" + GameplayMgr.S.LanguageID);
            // Turned off here and back on in OnPanelShowComplete, so the list cannot be scrolled
            // while the panel animates in.
            m_scrollrect.vertical = false;
            OpenDependPanel(EngineUI.MaskPanel);
            EventSystem.S.Register(EventID.OnAdditiveFresh, OnAdditiveFresh);
            Items = new List<UI_AdditiveItem>();
            // A new loader is allocated on every open and is used only for the item icons.
            m_Loader = ResLoader.Allocate("AdditiveIcon");
            btn_Back.onClick.AddListener(Back);
            // Count stays 0 for any factory type other than juice or coffee, and then no items are
            // built.
            int Count = 0;
            if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                Count = DataClassHandler<GameData>.data.AddtiveData.GetAddtivePanelData().Count;
            }
            else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                Count = DataClassHandler<GameData>.data.AddtiveCoffeeData.GetAddtiveCoffeePanelData().Count;
            }

            for (int i = 0; i < Count; i++)
            {
                string Cost = null;
                bool unlocked = false;
                bool unlock = false;
                string Introduce = null;
                if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
                {
                    // Records are fetched by the 1-based id i + 1; additive n is paired with the
                    // factory record of the same id, whose unlock state gates it.
                    AddtiveBaseData info = DataClassHandler<GameData>.data.AddtiveData.GetAddtivePanelData(i + 1);
                    FruitsFactoryData fruitdata = DataClassHandler<GameData>.data.FruitData.GetFruitsFactoryData(i + 1);
                    Cost = info.Buy;
                    // unlocked is the factory's state and drives the locked overlay; unlock is the
                    // additive's own flag and hides the buy button when set.
                    unlocked = fruitdata.unlock;
                    unlock = info.unlock;
                    Introduce = TDLanguageTable.Get("FruitAddictiveDsc" + (i + 1));
                }
                else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                {
                    AddtiveCoffeeBaseData info = DataClassHandler<GameData>.data.AddtiveCoffeeData.GetAddtiveCoffeePanelData(i + 1);
                    CoffeeFactoryData coffeedata = DataClassHandler<GameData>.data.CoffeeData.GetCoffeeFactoryData(i + 1);
                    Cost = info.Buy;
                    unlocked = coffeedata.unlock;
                    unlock = info.unlock;
                    Introduce = TDLanguageTable.Get("CoffeeAddictiveDsc" + (i + 1));
                }

                GameObject go = UnityExtensions.LoadRes("UI_Additive");
                RectTransform rect = go.GetComponent<RectTransform>();
                rect.SetParent(m_ChildRoot);
                rect.localScale = Vector3.one;
                rect.localPosition = Vector3.zero;
                rect.localRotation = Quaternion.Euler(Vector3.zero);
                UI_AdditiveItem item = go.GetComponent<UI_AdditiveItem>();
                item.txt_Intrduc.text = Introduce;
                item.ID = i + 1;
                // Cost is the table's price string and is parsed to BigInteger twice, once for
                // BuyCost and once for the price label.
                item.BuyCost = new BigInteger(Cost);

                string iconname = null;
                if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                {
                    iconname = "coffee00_";
                }
                else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
                {
                    iconname = "e_";
                }
                // The sprite name is a factory prefix plus the id: coffee id 3 gives coffee00_3,
                // and juice id 3 gives e_3.
                item.Icon.sprite = GameExtensions.FindSprite(m_Loader, "AdditiveIconSpritesData", iconname + item.ID.ToString());
                item.btn_Buy.onClick.AddListener(item.Buy);
                item.txt_Buy.text = "$ " + StringHelper.FormatBigMoney(new BigInteger(Cost));
                item.btn_Buy.GetComponent<Image>().sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "UI_Additive_Buy_" + GameplayMgr.S.LanguageID);
                item.img_Locked.sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "UI_Additive_CannotBuy_" + GameplayMgr.S.LanguageID);
                // The overlay starts from the factory lock and is then forced on when the current
                // factory coin balance is below the price. Only an affordable row in an unlocked
                // factory stays clear.
                item.img_Locked.gameObject.SetActive(!unlocked);
                item.btn_Buy.gameObject.SetActive(!unlock);
                if (new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin)) < item.BuyCost)
                {
                    item.img_Locked.gameObject.SetActive(true);
                }
                Items.Add(item);
                item.BG.color = Color.white;
                // Even ids get 0.9 alpha, striping the list: ids 1 and 3 stay opaque white, while
                // 2 and 4 are slightly transparent.
                if ((i + 1) % 2 == 0)
                {
                    item.BG.color = new Color(1, 1, 1, 0.9f);
                }
            }

            // Walking backward, unbought items move to index 0 and bought ones to the last index.
            // Unbought rows therefore end in ascending id order at the top, while bought rows end
            // in descending order. With bought ids 2 and 5, id 5 moves to the end first and id 2
            // after it, giving ..., 5, 2.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                int childrenCount = m_ChildRoot.childCount;
                if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                {
                    if (DataClassHandler<GameData>.data.AddtiveCoffeeData.GetAddtiveCoffeePanelData(i + 1).unlock)
                    {
                        Items[i].gameObject.transform.SetSiblingIndex(childrenCount - 1);
                    }
                    else
                    {
                        Items[i].gameObject.transform.SetSiblingIndex(0);
                    }
                }
                else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
                {
                    if (DataClassHandler<GameData>.data.AddtiveData.GetAddtivePanelData(i + 1).unlock)
                    {
                        Items[i].gameObject.transform.SetSiblingIndex(childrenCount - 1);
                    }
                    else
                    {
                        Items[i].gameObject.transform.SetSiblingIndex(0);
                    }
                }

            }

        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
            m_scrollrect.vertical = true;
        }

        private void OnAdditiveFresh(int key, params object[] param)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                // This pass only ever turns overlays on, for rows now priced above the current
                // factory coin balance.
                if (new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin)) < Items[i].BuyCost)
                {
                    Items[i].img_Locked.gameObject.SetActive(true);
                }
            }
            int id = 0;
            // Without a parameter the event only refreshes affordability; the lock pass above has
            // already run.
            if (param == null) return;
            id = int.Parse(param[0].ToString());
            for (int i = 0; i < Items.Count; i++)
            {
                // The first argument is the bought additive's id. Every item with that id loses
                // its buy button, and the null check skips items without a button reference.
                if (Items[i].ID == id && Items[i].btn_Buy != null)
                {
                    Items[i].btn_Buy.gameObject.SetActive(false);
                }
            }
        }

        private void Back()
        {
            HideSelfWithAnim();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
            this.CloseDependPanel(EngineUI.MaskPanel);
            // Balances the registration made in OnOpen, so a closed panel no longer reacts to
            // refresh events.
            EventSystem.S.UnRegister(EventID.OnAdditiveFresh, OnAdditiveFresh);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            if (args != null)
            {

            }
        }
    }
}
