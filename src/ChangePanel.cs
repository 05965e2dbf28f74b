/*
 * Lets the player browse factory cards with left and right arrows and switch factories. Listindex
 * is an unbounded counter seeded from the current factory type; ChangeNext steps it and wraps it
 * into TempListindex, the card shown. Card 1 shows unlock info until its check passes, and card 2
 * always does. GotoTarget and the gray tint on the Go button both refuse card 2, the current
 * factory, and any moment GameCtrl.S.CannotSell is set.
 */
using DG;
using Qarth;
using System.Collections.Generic;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ChangePanel : AbstractAnimPanel
    {
        [SerializeField]
        private Image img_BG;
        [SerializeField]
        private Button btn_Left;
        [SerializeField]
        private Button btn_Right;
        [SerializeField]
        private Button btn_Goto;
        [SerializeField]
        private Button btn_GoBack;
        [SerializeField]
        private Image Img_Factory;
        [SerializeField]
        private Text m_UnlockText;

        private int Listindex;
        private int TempListindex;
        [SerializeField]
        private Sprite FactoryCoffeeLockicon;
        [SerializeField]
        private List<Sprite> List_Factoryicon = new List<Sprite>();
        [SerializeField] private GameObject UnlockOnj;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            // Card indexes are compared directly with FactoryType later, so seeding both from it
            // starts browsing at the current factory's position.
            TempListindex = Listindex = GameCtrl.S.FactoryType;
            btn_GoBack.onClick.AddListener(Back);
            btn_Goto.onClick.AddListener(GotoTarget);
            btn_Left.onClick.AddListener(() => { ChangeNext(-1); });
            btn_Right.onClick.AddListener(() => { ChangeNext(1); });
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            img_BG.GetComponent<Image>().sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "ChangePanel_BG_" + GameplayMgr.S.LanguageID);
            btn_Goto.GetComponent<Image>().sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "ChangePanel_Go_" + GameplayMgr.S.LanguageID);
            OpenDependPanel(EngineUI.MaskPanel);
            if (m_UnlockText == null)
                m_UnlockText = UnlockOnj.transform.GetChild(1).GetComponent<Text>();

            // Steps the counter by 1 when the current factory is juice and by 2 otherwise, on top
            // of whatever earlier opens left in Listindex.
            ChangeNext(GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE ? 1 : 2);
        }

        private void Back()
        {
            CloseSelfPanel();
            this.CloseDependPanel(EngineUI.MaskPanel);
        }

        public void GotoTarget()
        {
            if (GameCtrl.S.CannotSell) return;
            // No switch is made to the card already in use or to card 2; only otherwise does the
            // panel close and ChangeFactory run.
            if (TempListindex == GameCtrl.S.FactoryType || TempListindex == 2) return;
            Back();
            GameCtrl.S.ChangeFactory();
        }

        private void Update()
        {
            // Re-evaluated every frame so the tint also follows CannotSell, which ChangeNext does
            // not check.
            btn_Goto.GetComponent<Image>().color = GameCtrl.S.CannotSell || TempListindex == GameCtrl.S.FactoryType || TempListindex == 2 ? Color.gray : Color.white;
        }

        public void ChangeNext(int index)
        {
            // Listindex itself is never wrapped and can grow or go negative; only TempListindex is
            // reduced into range.
            Listindex += index;

            // The index wraps both ways: with three icons, -1 shows 2.
            TempListindex = Listindex % List_Factoryicon.Count;
            TempListindex = (TempListindex + List_Factoryicon.Count) % List_Factoryicon.Count;

            string text = null;
            btn_Goto.gameObject.SetActive(true);
            btn_Goto.GetComponent<Image>().color =TempListindex == GameCtrl.S.FactoryType || TempListindex == 2 ? Color.gray : Color.white;
            if (TempListindex == 0)
            {
                UnlockOnj.SetActive(false);
            }
            else if (TempListindex == 1)
            {
                // Card 1 counts as unlocked when coffee factory record 1 is past level 1, or when
                // the fruit factory chosen by the A/B-test unlock value is unlocked.
                bool unlocked = DataClassHandler<GameData>.data.CoffeeData.GetCoffeeFactoryData(1).lv > 1 || 
                    DataClassHandler<GameData>.data.FruitData.GetFruitsFactoryData(GameplayMgr.S.GetABTest_Data_UnlockCoffee()).unlock;
                if (!unlocked)
                {
                    // The locked text names that same fruit through the ChangePanel_JuiceTitle
                    // format, and the Go button is hidden while locked.
                    text = string.Format(TDLanguageTable.Get("ChangePanel_JuiceTitle"), TDLanguageTable.Get(TDFruitsTable.GetData(GameplayMgr.S.GetABTest_Data_UnlockCoffee()).name));
                    UnlockOnj.SetActive(true);
                    btn_Goto.gameObject.SetActive(false);
                    m_UnlockText.gameObject.SetActive(true);
                }
                else
                {
                    UnlockOnj.SetActive(false);
                }
            }
            else if (TempListindex == 2)
            {
                // Card 2 always takes this branch, naming coffee table entry 8 in its text.
                text = string.Format(TDLanguageTable.Get("ChangePanel_CoffeeTitle"), TDLanguageTable.Get(TDCoffeeTable.GetData(8).name));
                UnlockOnj.SetActive(true);
                btn_Goto.gameObject.SetActive(false);
                m_UnlockText.gameObject.SetActive(true);
            }

            // Card 0 and an unlocked card 1 leave text null, which clears the label.
            m_UnlockText.text = text;

            if (List_Factoryicon.Count < TempListindex)
                return;
            // A locked card 1 shows the dedicated lock sprite instead of its list icon; the test
            // reads UnlockOnj's active state set just above.
            if (TempListindex == 1 && UnlockOnj.activeInHierarchy)
            {
                Img_Factory.sprite = FactoryCoffeeLockicon;
            }
            else
                Img_Factory.sprite = List_Factoryicon[TempListindex];
            btn_Goto.GetComponent<Image>().color = TempListindex == GameCtrl.S.FactoryType || TempListindex == 2 ? Color.gray : Color.white;
        }
    }



}
