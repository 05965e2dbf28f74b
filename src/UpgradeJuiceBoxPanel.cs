/*
 * Shows an upgrade offer for the juicer or coffee machine and applies it after a rewarded ad.
 * OnPanelOpen reads a stage and a data index from its arguments. It then uses
 * GameCtrl.S.FactoryType to show either the juice or the coffee view, and sets two Spine previews
 * to the current stage and the next one. OnOpen loads sprites for the current language, wires the
 * back and ad buttons and opens the mask. A rewarded ad calls SetJuiceBox for DataIndex when
 * GetJuiceBox is false, sends OnJuiceUpGrade and closes the panel. The back button hides it with
 * animation, and OnPanelHideComplete closes the mask and sends UnJuiceUpGrade.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    public class UpgradeJuiceBoxPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Image img_BG;
        [SerializeField]
        private Button btn_Back;
        [SerializeField]
        private Button btn_WatchAD;
        [SerializeField]
        private GameObject btn_CostCoin;
        [SerializeField]
        private Text m_CostText;

        //Juice box
        [SerializeField]
        private GameObject juice;
        [SerializeField]
        private SkeletonGraphic juiceCur;
        [SerializeField]
        private SkeletonGraphic juiceTarget;

        //Coffee machine
        [SerializeField]
        private GameObject coffee;
        [SerializeField]
        private SkeletonGraphic coffeeCur;
        [SerializeField]
        private SkeletonGraphic coffeeTarget;

        [SerializeField]
        private Text txt_Str;
        private string Str;

        /// <summary>
        /// Set from the second panel argument. It is the key checked and set on an ad reward, it is
        /// sent with both upgrade events, and it is appended to the coffee skin name.
        /// </summary>
        private int DataIndex;
        private BigInteger Cost;

        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Sprite keys end with the language ID, so LanguagePanelSpritesData needs an
            // 'UpGrade_BG_' and an 'UpGrade_AD_' entry for each language.
            img_BG.sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "UpGrade_BG_" + GameplayMgr.S.LanguageID);
            btn_WatchAD.GetComponent<Image>().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "UpGrade_AD_" + GameplayMgr.S.LanguageID);
            btn_Back.onClick.AddListener(Back);
            btn_WatchAD.onClick.AddListener(WatchAD);
            // Puts the shared mask panel behind this one; OnPanelHideComplete closes it again.
            OpenDependPanel(EngineUI.MaskPanel);
        }

        private void WatchAD()
        {
            // When the 'Reward0' ad is not ready, the player only gets a floating message and no
            // ad is built.
            if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                FloatMessage.S.ShowMsg("Ads is Not Ready.");
                return;
            }
            AdDisplayer.Builder()
            .SetOnAdShowResultCallback((bool isShowSuccess, bool isRewardSuccess, string rewardID) =>
            {
                if (isShowSuccess && isRewardSuccess)
                {
                    // SetJuiceBox is called only when the flag is not already set for this index,
                    // but the upgrade event is sent either way.
                    if (!GameData.data.GetJuiceBox(DataIndex))
                    {
                        GameData.data.SetJuiceBox(DataIndex);
                    }
                    EventSystem.S.Send(EventID.OnJuiceUpGrade, DataIndex);
                    UIMgr.S.ClosePanel(this);
                    // Restarts the ad countdown kept by PlayInterVideo after a rewarded view.
                    PlayInterVideo.S.RestartADTimeDown();
                    DataAnalysisMgr.S.CustomEvent("MediaBuy_JuicerUpgrade", "0");
                }
            }).SetRewardID("Reward0")
            .SetPlacementID(AdDefine.AD_UPGRADEJUICEBOXPANEL).Show("UpgradeJuiceBox:UpgradeJuiceBoxPanel");
        }

        private void Back()
        {
            HideSelfWithAnim();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            CloseSelfPanel();
            CloseDependPanel(EngineUI.MaskPanel);
            // Sent after the hide animation that Back starts, with the same DataIndex used by the
            // upgrade event.
            EventSystem.S.Send(EventID.UnJuiceUpGrade, DataIndex);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // These defaults apply when args is null: stage 1, and DataIndex keeps its previous
            // value. Both arguments go through ToString and int.Parse, so ints and numeric strings
            // are both accepted.
            int index = 1;
            int InModel = 0;
            if (args != null)
            {
                index = int.Parse(args[0].ToString());
                DataIndex = InModel = int.Parse(args[1].ToString());
            }

            int factoryType = GameCtrl.S.FactoryType;
            Str = factoryType == Define.FACTORY_TYPE_JUICE ? " Upgrade juicer to Stage {0}, produce {0} cups of juice at the same time!" : " Upgrade coffee machine to Stage {0}, produce {0} cups of coffee at the same time!";
            juice.SetActive(factoryType == Define.FACTORY_TYPE_JUICE);
            coffee.SetActive(factoryType == Define.FACTORY_TYPE_COFFEE);
            if (btn_CostCoin != null)
            {
                btn_CostCoin.gameObject.SetActive(false);
            }

            // Moves the ad button to x = 0 in its parent and keeps its y and z, with the coin-cost
            // button hidden just above.
            btn_WatchAD.transform.localPosition = new Vector3(0, btn_WatchAD.transform.localPosition.y, btn_WatchAD.transform.localPosition.z);

            if (factoryType == Define.FACTORY_TYPE_JUICE)
            {
                // The description shows the next stage. For index 2 the {0} slot of the table text
                // gets '3', wrapped in rich-text color and size tags.
                txt_Str.text = string.Format(TDLanguageTable.Get("UpgradeJuiceDsc"), "<color=#FF7F00><size=40>" + (index + 1).ToString() + "</size></color>");

                juiceCur.initialSkinName = "cz";
                // Animation names follow the stage. Index 2 loops 'zzj_2' on the current preview
                // and 'zzj_3' on the target, both on track 0.
                juiceCur.AnimationState.SetAnimation(0, "zzj_" + index.ToString(), true);
                juiceTarget.initialSkinName = "cz";
                juiceTarget.AnimationState.SetAnimation(0, "zzj_" + (index + 1).ToString(), true);
            }
            else
            {
                txt_Str.text = string.Format(TDLanguageTable.Get("UpgradeCoffeeMachineDsc"), "<color=#FF7F00><size=40>" + (index + 1).ToString() + "</size></color>");

                // Coffee previews take their skin from DataIndex (index 1 gives 'cafe1') and their
                // animations from the stage, in the same way as the juicer.
                coffeeCur.initialSkinName = "cafe" + DataIndex;
                coffeeCur.AnimationState.SetAnimation(0, "cafe_" + index.ToString(), true);
                coffeeTarget.initialSkinName = "cafe" + DataIndex;
                coffeeTarget.AnimationState.SetAnimation(0, "cafe_" + (index + 1).ToString(), true);
            }
        }

        private void PlayAni(int index, string name, bool loop)
        {
        }
    }
}
