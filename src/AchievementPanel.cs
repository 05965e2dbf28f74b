/*
 * Shows the achievement list. Each open builds one item per achievement record and orders the
 * items so collectable ones lead and finished ones trail. Whenever an OnAddAchievement event
 * arrives, the matching item is refreshed. The listener is registered in OnOpen and removed in
 * OnPanelHideComplete, which also closes the mask panel and asks the gaming panel to recheck its
 * achievement red point.
 */
using DG;
using Qarth;
using System.Collections.Generic;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class AchievementPanel : AbstractAnimPanel
    {
        [SerializeField]
        private RectTransform m_ChildRoot;
        [SerializeField]
        private Button btn_Back;
        private ResLoader m_ResLoader;
        [SerializeField]
        private Image img_BG;
        private List<AchData> AchDataList = new List<AchData>();
        private List<AchData> CollectedAchDataList = new List<AchData>();
        private List<UI_AchievementItem> AchPanel = new List<UI_AchievementItem>();
        private List<UI_AchievementItem> CollectedAchPanel = new List<UI_AchievementItem>();
        protected override void OnUIInit()
        {
            base.OnUIInit();
            // The loader is allocated once, at UI init, and handed to every item's Init, so all
            // items share it.
            m_ResLoader = ResLoader.Allocate("AchievementPanel");
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            img_BG.sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "Achievement_BG_" + GameplayMgr.S.LanguageID);
            btn_Back.onClick.AddListener(OnClickClose);
            OpenDependPanel(EngineUI.MaskPanel);
            EventSystem.S.Register(EventID.OnAddAchievement, OnAddAchievement);
            // The lists are recreated on every open, so indexes into AchPanel always refer to the
            // items built by the latest open.
            AchDataList = new List<AchData>();
            CollectedAchDataList = new List<AchData>();
            AchPanel = new List<UI_AchievementItem>();
            // Achievement ids are 1-based: the loop runs from 1 to the record count and fetches
            // each record by id, so AchPanel[i] holds id i + 1.
            for (int i = 1; i <= DataClassHandler<GameData>.data.AchievementData.GetAchData().Count; i++)
            {
                AchData achData = DataClassHandler<GameData>.data.AchievementData.GetAchData(i);
                AchDataList.Add(achData);
                GameObject go = UnityExtensions.LoadRes("UI_Achievement");
                UI_AchievementItem item = go.GetComponent<UI_AchievementItem>();
                var rect = go.GetComponent<RectTransform>();
                rect.transform.SetParent(m_ChildRoot);
                rect.localScale = Vector3.one;
                rect.localPosition = Vector3.zero;
                rect.localRotation = Quaternion.Euler(Vector3.zero);
                item.Init(achData, m_ResLoader);
                AchPanel.Add(item);
            }
            // A collectable item moves to the top and a finished one to the bottom. An item that
            // is both ends at the bottom, because the IsOver check runs second. Items are visited
            // in id order, so among collectables the highest id ends up first, while finished
            // items keep ascending order.
            for (int i = 0; i < AchPanel.Count; i++)
            {
                int childrenCount = m_ChildRoot.childCount;
                if (AchPanel[i].m_data.IsCanCollect)
                {
                    AchPanel[i].gameObject.transform.SetSiblingIndex(0);
                }
                if (AchPanel[i].m_data.IsOver)
                {
                    AchPanel[i].gameObject.transform.SetSiblingIndex(childrenCount - 1);
                }
            }
        }

        private void OnAddAchievement(int key, params object[] param)
        {
            int id = 0;
            if (param == null) return;
            id = int.Parse(param[0].ToString());
            // The event's first argument is the achievement id, and id - 1 maps it to its item,
            // matching the 1-based build loop.
            UI_AchievementItem item = AchPanel[id - 1];
            AchData achData = DataClassHandler<GameData>.data.AchievementData.GetAchData(id);
            if (item != null)
            {
                // Running Init again with the fresh record redraws the item in place; its sibling
                // position is not recomputed.
                item.Init(achData, m_ResLoader);
            }
        }

        private void Back()
        {
            OnClickClose();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
            this.CloseDependPanel(EngineUI.MaskPanel);
            UIMgr.S.FindPanel(UIID.GamingPanel).GetComponent<GamingPanel>().CheckAchievementRedPoint();
            EventSystem.S.UnRegister(EventID.OnAddAchievement, OnAddAchievement);
        }

        private void OnClickClose()
        {
            HideSelfWithAnim();
        }
    }
}
