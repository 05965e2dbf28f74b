/*
 * Drives a visiting shop-man figure on a game screen. Init places it at an off-screen point S,
 * sets a random glass target from the factory's machine level, and walks it to E in half a second.
 * AddGlass fills the progress until the target is met, which marks the figure ready and fixes its
 * payout in CompeteValue. OpenUI runs from the button or the OnShopManShowPanel event. When
 * flag_ship is set it pays out and ends at once; otherwise it opens RandomChangePanel. ShopEnd
 * shows a speech bubble, then ShopManQuit walks the figure from E back to S and hands it to
 * GameCtrl. Reset snaps it to S and unregisters the event that Init registered.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
    public class UI_ShopTips : TMonoSingleton<UI_ShopTips>
    {
        public Button btn_Open;
        public Image img_Ready;
        public RectTransform m_Rect;
        public Spine.Unity.SkeletonGraphic m_ShopMan;
        public Text txt_Cur;
        public Text txt_All;
        public Image img_Glass;
        public Image img_Dur;

        private int AllCount;
        private int CurCount;

        public bool IsReady;
        public BigInteger CompeteValue;

        public int Index;

        /// <summary>
        /// Off-screen (S) and standing (E) local positions. Init keeps their x and replaces y with
        /// the caller's row. Walk-in lerps S to E and walk-out lerps E to S.
        /// </summary>
        private Vector3 S = new Vector3(450, -107f, 0f);
        private Vector3 E = new Vector3(199f, -107f, 0f);

        /// <summary>
        /// Holds the factory index from Init; it is set back to 0 when the figure leaves or is
        /// reset.
        /// </summary>
        public int IsShowTime;

        /// <summary>
        /// Time.time taken at the end of Init; OpenUI reports the seconds elapsed since then.
        /// </summary>
        public float WaitTime;

        public Image BubbleImg;
        public Text BubbleText;

        /// <summary>
        /// Walk-in process built by Init. Its step callback gets a fraction that lerps the rect
        /// from S to E, and its finish callback shows the figure as arrived.
        /// </summary>
        public ProcessFunction ShowPF;
        /// <summary>
        /// index is 1-based: the FactoryList lookups below use index - 1.
        /// </summary>
        public void Init(GameObject ui_Model, int index,float Y)
        {
            S = new Vector3(S.x, Y, S.z);
            E = new Vector3(E.x, Y, E.z);
            EventSystem.S.Register(EventID.OnShopManShowPanel, OnShopManShowPanel);

            IsReady = false;

            IsShowTime = index;

            this.m_ShopMan.gameObject.GetComponent<RectTransform>().localScale = Vector3.one * 0.83f;

            // Removing before adding keeps a single OpenUI listener when Init runs again on the
            // same instance.
            this.btn_Open.onClick.RemoveListener(OpenUI);
            this.btn_Open.onClick.AddListener(OpenUI);

            this.img_Ready.gameObject.SetActive(this.IsReady);

            this.btn_Open.enabled = this.IsReady;

            this.img_Dur.fillAmount = 0;

            this.m_Rect.transform.GetChild(0).gameObject.SetActive(false);
            this.m_Rect.transform.GetChild(1).gameObject.SetActive(false);

            this.m_Rect.SetParent(ui_Model.transform);
            this.m_Rect.localScale = Vector3.one;
            this.m_Rect.localPosition = S;

            // Random.Range with ints excludes the maximum, so the factor is 3, 4 or 5. For
            // example, machine level 2 gives a target of 60, 80 or 100.
            this.AllCount = UnityEngine.Random.Range(3, 6) * 10 * GameCtrl.S.FactoryList[index - 1].m_MachineBox.CurLevel;
            this.CurCount = 0;
            this.txt_Cur.text = this.CurCount.ToString() + "/";
            this.txt_All.text = this.AllCount.ToString();

            Index = index;

            PlayAni(0, "walk", true);

            ShowPF = new ProcessFunction(0, 0, 1, 0.5f, (a) =>
            {
                if (this.m_Rect != null)
                {
                    this.m_Rect.localPosition = Vector3.Lerp(S, E, a);
                }
            }, () =>
            {
                // Guards against the rect being destroyed before the walk-in finishes.
                if (this.m_Rect != null)
                {
                    EventSystem.S.Send(EventID.FreshShopManColor, 1);
                    this.m_Rect.transform.GetChild(0).gameObject.SetActive(true);
                    IsReady = false;
                    PlayAni(0, "idle", true);
                    AudioMgr.S.PlaySound("shopmanEnter");
                    GameCtrl.S.CurShopManID = index;
                }
            });

            WaitTime = Time.time;
        }

        private void OnShopManShowPanel(int key, params object[] param)
        {
            OpenUI();
        }

        private void PlayAni(int index, string name, bool loop)
        {
            this.m_ShopMan.AnimationState.SetAnimation(index, name, loop);
        }

        /// <summary>
        /// Returns true only on the call that brings the count up to AllCount. Once ready, added
        /// glasses are ignored and the count is only clamped. Example: AllCount 60, CurCount 55,
        /// count 10 gives 65, clamped to 60, ready, returns true.
        /// </summary>
        public bool AddGlass(int count)
        {
            bool flag = false;
            if (IsReady)
            {
                CurCount = Mathf.Min(CurCount, AllCount);
            }
            else
            {
                CurCount += count;
                if (CurCount >= AllCount)
                {
                    CurCount = AllCount;
                    flag = IsReady = true;
                    this.m_Rect.transform.GetChild(0).gameObject.SetActive(false);
                    // Payout is AllCount × the factory's CheckShopValue × 2. It must read Index
                    // before Index is set to -1 two lines below.
                    CompeteValue = AllCount * GameCtrl.S.FactoryList[this.Index - 1].CheckShopValue() * 2;
                    UIMgr.S.FindPanel(UIID.GamingPanel).GetComponent<GamingPanel>().ShowChangeIcon(Index);
                    Index = -1;

                    // The first-time tip appears only while it is unseen and flag_ship is off. The
                    // stored callback is run by OpenUI, which advances guide step 2 and marks the
                    // tip seen.
                    if (GameData.data.Tips_ShopMan == false && GameCtrl.S.flag_ship == false)
                    {
                        GameCtrl.S.ShowTips(this.m_Rect, new Vector3(20, 80, 0), 3);

                        GameCtrl.S.ShopManTips = () =>
                        {
                            if (MyGuideMgr.S.MyGuideDel != null)
                            {
                                MyGuideMgr.S.MyGuideDel(2);
                            }
                            GameData.data.SetTips_ShopMan_Ture();
                        };
                    }
                }
            }

            this.btn_Open.gameObject.SetActive(this.IsReady);
            this.btn_Open.enabled = this.IsReady;
            this.img_Ready.gameObject.SetActive(this.IsReady);
            this.txt_Cur.text = this.CurCount.ToString() + "/";
            this.txt_All.text = this.AllCount.ToString();

            // Bar shows the filled share; for example, 30 of 60 gives 0.5.
            this.img_Dur.fillAmount = (float)CurCount / AllCount;
            return flag;
        }

        public void OpenUI()
        {
            // In flag_ship mode the coin effect pays CompeteValue at once and the shop man leaves.
            // No panel opens and no statistics are recorded.
            if (GameCtrl.S.flag_ship)
            {
                EventSystem.S.Send(EventID.OnAddCoinsEffect, GameCtrl.S.FactoryCoin, CompeteValue, false, this.m_Rect);
                ShopEnd();

                return;
            }

            if(GameData.data.Tips_ShopMan == false && GameCtrl.S.ShopManTips != null)
            {
                GameCtrl.S.ShopManTips();
            }


            AudioMgr.S.PlaySound("s_Button");
            // Passes this instance as the panel's argument.
            UIMgr.S.OpenTopPanel(UIID.RandomChangePanel,null,this);
            GameData.data.statisticsData.AddRandomChange_FinshCount();
            SingleStatisticsDataMgr.S.AddRandomChange_FinishCount();
            // Logs the wait since Init with one decimal place.
            DataAnalysisMgr.S.CustomEvent("RandomTaskCompleteWait", (Time.time - WaitTime).ToString("f1"));
        }

        /// <summary>
        /// Blocks selling and hides the button and both children. It shows a bubble with a random
        /// text from content rows 4 to 6, then calls ShopManQuit after 3.
        /// </summary>
        public void ShopEnd()
        {
            GameCtrl.S.CannotSell = true;

            this.IsReady = false;

            if(this.img_Ready != null)
            {
                this.img_Ready.gameObject.SetActive(this.IsReady);
            }

            this.btn_Open.gameObject.SetActive(false);
            this.btn_Open.enabled = false;
            this.m_Rect.transform.GetChild(0).gameObject.SetActive(false);
            this.m_Rect.transform.GetChild(1).gameObject.SetActive(false);

            BubbleImg.gameObject.SetActive(true);
            BubbleText.text = TDLanguageTable.Get(TDContentTable.GetData(UnityEngine.Random.Range(4, 7)).languageIndex);
            BubbleImg.rectTransform.DOScale(1, 0.2f);

            Timer.S.Post2Scale(ShopManQuit, 3);
        }

        /// <summary>
        /// Shrinks the bubble away. After 0.5 it flips the figure's x scale so it faces back. With
        /// the same 0.5 as the first argument, it then lerps from E back to S over 2, and on
        /// finishing clears IsShowTime and calls GameCtrl.S.FallBackShop.
        /// </summary>
        private void ShopManQuit(int e)
        {
            this.BubbleImg.rectTransform.DOScale(0, 0.2f).OnComplete(() =>
            {
                this.BubbleImg.gameObject.SetActive(false);
            });

            PlayAni(0, "collect", false);

            float time = 0.5f;

            new ProcessFunction(time, () => {
                this.m_ShopMan.gameObject.GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1) * 0.83f;
                PlayAni(0, "collect", false);
            });

            new ProcessFunction(time, 0, 1, 2, (a) =>
            {
                this.m_Rect.localPosition = Vector3.Lerp(E, S, a);
            }, () =>
            {
                IsShowTime = 0;
                GameCtrl.S.FallBackShop();
            });
        }

        /// <summary>
        /// Snaps the figure to S without animation and clears its flags. It also hides child 1 of
        /// the second title icon on GamingPanel, so that panel must be open. Unregistering here
        /// pairs with the Register in Init.
        /// </summary>
        public void Reset()
        {
            this.m_Rect.transform.GetChild(0).gameObject.SetActive(false);
            this.m_Rect.transform.GetChild(1).gameObject.SetActive(false);
            this.m_Rect.localPosition = S;
            PlayAni(0, "collect", false);
            IsShowTime = 0;
            IsReady = false;

            (UIMgr.S.FindPanel(UIID.GamingPanel) as GamingPanel).GetTitleIconList()[1].gameObject.transform.GetChild(1).gameObject.SetActive(false);

            EventSystem.S.UnRegister(EventID.OnShopManShowPanel, OnShopManShowPanel);
        }
    }
}
