/*
 * Displays one achievement card. Init fills the text, progress bar, icon, reward-count sprite and
 * background from an AchData according to its state (collectable, finished or in progress), and
 * sets whether the parent's collect button is clickable. Collect acts only on a collectable,
 * unfinished achievement. It records the collection, switches the card to its done look and asks
 * the parent to create the next card. It then fades the reward, slides this card left and destroys
 * it while the parent slides the new card in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Qarth;

namespace SydaTia.Game
{
    public class UI_AchievementCell : MonoBehaviour
    {
        //自身界面
        public Image bg;
        public Image IconImg;
        public Image DescriptionImg;
        public Image FinishImg;
        public Image DurFillImg;

        //右侧滑动条
        public Image Img_Dur;

        //上方文本框
        public Text txt_Intruction;
        public Text txt_Count;

        //礼包
        public Image img_ReWord;
        public Image img_RewardNum;

        //该成就数据
        public int ID;
        public AchData m_data;

        //资源管理器，父级面板
        private ResLoader m_loader;
        private UI_AchievementItem m_Parent;


        public void Init(AchData data, ResLoader resloader, UI_AchievementItem parent)
        {
            m_data = data;
            m_loader = resloader;
            ID = data.id;
            m_Parent = parent;

            string txt = TDLanguageTable.Get("Achievement" + data.id);
            txt_Intruction.text = string.Format(txt, data.NextDur.ToString());
            txt_Count.text = "(" + data.CurDur + "/" + data.NextDur + ")";
            // Progress fraction for the bar: 3 of 10 gives 0.3. Multiplying by 1f keeps integer
            // division from truncating it to 0.
            Img_Dur.fillAmount = (data.CurDur * 1f) / (data.NextDur * 1f);

            img_RewardNum.sprite = resloader.FindSprite("_AchievementPanelSpritesData", string.Format("achievemntnum_{0}", data.CurRewardCount));

            parent.btn_Collect.interactable = data.IsCanCollect;
            // The description image takes the place of the progress fill once the achievement is
            // collectable or over.
            DescriptionImg.gameObject.SetActive(data.IsCanCollect || data.IsOver);
            DurFillImg.gameObject.SetActive(!(data.IsCanCollect || data.IsOver));
            
            IconImg.sprite = resloader.FindSprite("_AchievementPanelSpritesData", string.Format("achievementicon_{0}", ID));

            bg.color = Color.white;
            // If both flags are set, the collectable look is used.
            if (data.IsCanCollect)
            {
                SetDescriptionImg("Clam");
                bg.sprite = resloader.FindSprite("_AchievementPanelSpritesData", "x_9");
                IconImg.sprite = resloader.FindSprite("_AchievementPanelSpritesData", "x_10");
                IconImg.SetNativeSize();
            }
            else if (data.IsOver)
            {
                SetDescriptionImg("ObtainedAll");
                bg.color = new Color(0.7764706f, 0.7764706f, 0.7764706f, 1f);
                img_ReWord.sprite = resloader.FindSprite("_AchievementPanelSpritesData", "x_10");
                img_ReWord.SetNativeSize();
                img_RewardNum.gameObject.SetActive(false);
            }
        }

        public void Collect()
        {
            if (!m_data.IsOver && m_data.IsCanCollect)
            {
                AudioMgr.S.PlaySound("GetDiamond");
                // The button is disabled at once so a repeated click cannot collect twice.
                // CellMoveEffect enables it again from the data.
                m_Parent.btn_Collect.interactable = false;

                DataClassHandler<GameData>.data.AchievementData.Collect(ID);
                bg.sprite = m_loader.FindSprite("_AchievementPanelSpritesData", "x_8");
                bg.color = new Color(0.7764706f, 0.7764706f, 0.7764706f, 1f);
                IconImg.sprite = m_loader.FindSprite("_AchievementPanelSpritesData", string.Format("achievementicon_{0}", ID));
                IconImg.SetNativeSize();
                SetDescriptionImg("Success");
                // Called after AchievementData.Collect, so the next card is initialized after the
                // collection has been recorded.
                m_Parent.LoadNextCell();

                img_ReWord.transform.DOLocalMoveY(62, 0.5f);
                img_ReWord.DOColor(new Color(1, 1, 1, 0), 0.5f);
                // All three tweens last 0.5 s. Only the completion of the reward-number fade
                // triggers MoveEffect.
                img_RewardNum.DOColor(new Color(1, 1, 1, 0), 0.5f).OnComplete(MoveEffect);
            }
        }

        private void SetDescriptionImg(string name)
        {
            DescriptionImg.sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "AchievementPanel_" + name + "_" + GameplayMgr.S.LanguageID);
            DescriptionImg.SetNativeSize();
        }

        void MoveEffect()
        {
            m_Parent.CellMoveEffect();
            // Moves this card to x -750 while the parent slides the new card from 750 to 0. This
            // card's object is destroyed when its move finishes.
            transform.DOLocalMoveX(-750, 0.5f).OnComplete(() => { Destroy(this.gameObject); });
        }
    }
}
