/*
 * Controls a visiting worker figure that upgrades a juice or coffee factory's worker. Init binds
 * the factory, reads the saved level for its index, picks the skin for the next level and walks
 * the figure from S to E. With auto-back on, a WaitTime timer sends it away if nobody answers.
 * OpenUI upgrades straight away for VIP or flag_ship, and otherwise opens JuiceManPanel. Move2Pos
 * shows a bubble and then calls StartMove2Pos, which slides the old worker out, raises the saved
 * level and replaces the factory's m_PersonBox. Leave, End and WorkerQuit walk it back out, and
 * Reset restores level-zero state. GameCtrl.S.CannotSell is true during moves and cleared when
 * they finish.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
    public class UI_WorkerMan : TMonoSingleton<UI_WorkerMan>
    {
        public SoundButton btn_Open;

        public RectTransform m_Rect;

        public Spine.Unity.SkeletonGraphic m_WorkerMan;

        public int Index;
        public int NextLevel;
        public int CurLevel;
        /// <summary>
        /// Copied from saved data in Init and used only in the analytics events.
        /// </summary>
        public int Showcount;

        public bool IsShow;
        /// <summary>
        /// Set false when the upgrade walk starts and true once the new worker is placed at the
        /// machine.
        /// </summary>
        public bool IsShowFruit;

        public BigInteger Cost;

        public UI_Factory Factory;

        public int TargetMachineIndex;
        public int TargetMachineLevel;

        public string InitName;

        private ProcessFunction Wait;
        /// <summary>
        /// Duration given to the auto-leave timer built in Init.
        /// </summary>
        public int WaitTime = 90;

        public bool IsAutoBack;

        public Image ButtleImg;
        public Text ButtleText;

        /// <summary>
        /// S is where the figure enters from, E where it waits, TargetWork where the working figure
        /// stands, and OldLeave where the old worker slides to. Init replaces these for coffee and
        /// juice factories; any other type keeps these values.
        /// </summary>
        private Vector3 S = new Vector3(521, -45f, 0f);
        private Vector3 OldLeave = new Vector3(-486, -107f, 0f);
        private Vector3 E = new Vector3(250f, -107f, 0f);

        private Vector3 TargetWork = new Vector3(-280f, -107f, 0f); 

        private ProcessFunction StartMove2PosPF;

        public ProcessFunction BackPF;

        /// <summary>
        /// data.DataIndex becomes Index, the key into the saved worker data and into the fruit and
        /// coffee tables. flag chooses whether the figure leaves on its own after WaitTime.
        /// </summary>
        public void Init(UI_Factory data, bool flag = true)
        {
            this.Factory = data;

            this.Index = Factory.DataIndex;

            this.IsShow = true;

           this.btn_Open.onClick.RemoveListener(OpenUI);
           this.btn_Open.onClick.AddListener(OpenUI);
            this.btn_Open.enabled = false;

            this.m_WorkerMan.gameObject.SetActive(true);
            // Coffee and juice differ only in TargetWork x (-197 vs -225) and in which saved data
            // is read.
            if(data.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                S = new Vector3(521, -45f, 0f);
                OldLeave = new Vector3(-486, -45f, 0f);
                E = new Vector3(212f, -45f, 0f);
                TargetWork = new Vector3(-197f, -45f, 0f);

                CoffeeManBaseData CoffeeData = GameData.data.CoffeeManData.GetCoffeeManData(Index);
                this.CurLevel = CoffeeData.lv;
                // The skin shows the level being offered. For example, saved lv 2 gives NextLevel
                // 3, so InitAnimName builds juiceManID + "3".
                this.NextLevel = CoffeeData.lv + 1;
                this.Showcount = CoffeeData.showcount;
            }
            else if (data.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                S = new Vector3(521, -45f, 0f);
                OldLeave = new Vector3(-486, -45f, 0f);
                E = new Vector3(212f, -45f, 0f);
                TargetWork = new Vector3(-225f, -45f, 0f);

                JuiceManBaseData Data = GameData.data.JuiceManData.GetJuiceManData(Index);
                this.CurLevel = Data.lv;
                this.NextLevel = Data.lv + 1;
                this.Showcount = Data.showcount;
            }

            InitAnimName();

            // The skin name is set before Initialize(true) so the rebuilt skeleton uses it.
            this.m_WorkerMan.initialSkinName = this.InitName;
            this.m_WorkerMan.Initialize(true);

            DataAnalysisMgr.S.CustomEvent("JuicemanAppear", Index + "," + this.CurLevel + "," + this.Showcount);

            this.PlayAni(0, "walk", true);

            this.m_Rect.SetParent(Factory.m_Root.transform);
            this.m_Rect.localScale = Vector3.one * Factory.ResScale;
            this.m_Rect.localPosition = S;

            IsAutoBack = flag;

            if (IsAutoBack)
            {
                // Stops any earlier timer so only one auto-leave is live. When this one ends, End
                // walks the figure off and the close event reports reason 4.
                if (Wait != null)
                {
                    Wait.StopUpdate();
                    Wait = null;
                }
                Wait = new ProcessFunction(0, 0, 1, WaitTime, () =>
                {

                }, () =>
                {
                    this.End();
                    DataAnalysisMgr.S.CustomEvent("JuicemanClose", Index + "," + this.CurLevel + "," + 4);
                });
            }
            

            // Half-second walk-in. The button is enabled only on arrival, so taps during the walk
            // do nothing.
            new ProcessFunction(0, 0, 1, 0.5f, (a) =>
            {
                this.m_Rect.localPosition = Vector3.Lerp(S, E, a);
            }, () =>
            {
                this.btn_Open.enabled = true;
                PlayAni(0, "idle", true);
                AudioMgr.S.PlaySound("shopmanEnter");
            });

        }

        /// <summary>
        /// Uses a fixed 0.83 scale, not Factory.ResScale as Init does.
        /// </summary>
        public void ResetPos()
        {
            this.m_Rect.localPosition = S;
            this.m_Rect.localScale = Vector3.one * 0.83f;
            this.btn_Open.enabled = false;
        }

        /// <summary>
        /// Returns to level 0 with NextLevel 1, so the skin becomes the level-1 skin. It stops the
        /// auto-leave timer and any walk-out in BackPF, resets the saved level and lets selling
        /// resume.
        /// </summary>
        public void Reset(UI_Factory factory)
        {
            this.Factory = factory;
            this.NextLevel = 1;
            this.CurLevel = 0;
            this.IsShowFruit = false;

            if (Wait != null)
            {
                Wait.StopUpdate();
                Wait = null;
            }

            this.InitAnimName();

            this.m_WorkerMan.initialSkinName = InitName;
            this.m_WorkerMan.Initialize(true);

            this.ResetPos();

            if (Factory.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                GameData.data.JuiceManData.GetJuiceManData(Index).ResetLevel();
            }
            else if (Factory.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                GameData.data.CoffeeManData.GetCoffeeManData(Index).ResetLevel();
            }

            if (BackPF != null)
            {
                BackPF.StopUpdatef();
            }

            GameCtrl.S.CannotSell = false;
            IsShow = false;
        }
        /// <summary>
        /// Needs Factory and Index set first. For other factory types, InitName keeps its previous
        /// value.
        /// </summary>
        private void InitAnimName()
        {
            if (Factory.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                this.InitName = TDFruitsTable.GetData(Index).juiceManID + this.NextLevel.ToString();
            }
            else if (Factory.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                this.InitName = TDCoffeeTable.GetData(Index).juiceManID + this.NextLevel.ToString();
            }
        }

        private void PlayAni(int index, string name, bool loop)
        {
            this.m_WorkerMan.AnimationState.SetAnimation(index, name, loop);
        }

        /// <summary>
        /// VIP or flag_ship skips the offer panel and upgrades directly.
        /// </summary>
        public void OpenUI()
        {
            AudioMgr.S.PlaySound("s_Button");

            if (GameData.data.isBuyVIP)
            {
                Move2Pos();
                return;
            }

            if (GameCtrl.S.flag_ship)
            {
                Move2Pos();
                return;
            }

            UIMgr.S.OpenTopPanel(UIID.JuiceManPanel,null,this);
        }

        /// <summary>
        /// Stops the auto-leave timer so it cannot fire mid-upgrade. It shows a bubble from content
        /// rows 16 to 18, and after 2 it shrinks the bubble and starts the move.
        /// </summary>
        public void Move2Pos()
        {
            GameCtrl.S.CannotSell = true;

            this.btn_Open.enabled = false;
            IsShowFruit = false;

            PlayAni(0, "walk", true);

            if (Wait != null)
            {
                Wait.StopUpdate();
                Wait = null;
            }

            ButtleImg.gameObject.SetActive(true);
            ButtleText.text = TDLanguageTable.Get(TDContentTable.GetData(UnityEngine.Random.Range(16, 19)).languageIndex);
            ButtleImg.rectTransform.DOScale(1, 0.2f);
            Timer.S.Post2Scale((a) => {
                ButtleImg.rectTransform.DOScale(0, 0.2f).OnComplete(()=> {
                    ButtleImg.gameObject.SetActive(false);
                });
                StartMove2Pos();
            }, 2);
        }

        public void StartMove2Pos()
        {
            GameCtrl.S.CannotSell = true;

            float time = 0.5f;

            // After a 0.5 start, over 2, the old worker (m_PersonBox) slides from TargetWork to
            // OldLeave while this figure goes from E to TargetWork.
            StartMove2PosPF = new ProcessFunction(time, 0, 1, 2, (a) =>
            {
                if (Factory.m_PersonBox != null)
                {
                    Factory.m_PersonBox.GetComponent<RectTransform>().localPosition = Vector3.Lerp(TargetWork, OldLeave, a);
                }
                this.m_Rect.localPosition = Vector3.Lerp(E, TargetWork, a);
            }, () =>
            {
                // Branches on GameCtrl.S.FactoryType; CurLevel takes the saved level returned
                // after the increment.
                if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                {
                    CurLevel = GameData.data.CoffeeManData.AddCoffeeManLevel(Index);
                }
                else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
                {
                    CurLevel = GameData.data.JuiceManData.AddJuiceManLevel(Index);
                }
                if (Factory.m_PersonBox != null)
                {
                    // The old worker is destroyed and replaced by a freshly loaded prefab chosen
                    // by factory type. It gets InitName, the skin built for NextLevel, runs at
                    // half speed looping "cut", and is placed at TargetWork.
                    GameObject.Destroy(Factory.m_PersonBox.gameObject);
                }


                string mm = null;
                if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                {
                    mm = "PersonCoffeeMan";
                }
                else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
                {
                    mm = "PersonJuiceMan";
                }

                Factory.m_PersonBox = UnityExtensions.LoadRes(mm).GetComponent<Spine.Unity.SkeletonGraphic>();

                Factory.m_PersonBox.timeScale = 0.5f;
                Factory.m_PersonBox.initialSkinName = this.InitName;
                Factory.m_PersonBox.Initialize(true);

                Factory.m_PersonBox.AnimationState.SetAnimation(0, "cut", true);
                Factory.m_PersonBox.GetComponent<RectTransform>().SetParent(Factory.m_Root.transform);

                Factory.m_PersonBox.GetComponent<RectTransform>().localScale = Vector3.one * Factory.ResScale;
                Factory.m_PersonBox.GetComponent<RectTransform>().localPosition = TargetWork;
                // The loaded worker takes this figure's place, so the visitor is hidden and parked
                // back at S.
                this.m_WorkerMan.gameObject.SetActive(false);

                this.m_Rect.localPosition = S;

                this.IsShowFruit = true;

                // Machine animation: the factory's own string, except coffee uses MashineName plus
                // the new level, e.g. level 3 gives MashineName + "3".
                string mashine = this.Factory.GetAnimString();

                if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                {
                    mashine = (Factory.MashineName + CurLevel);
                }

                this.Factory.m_MachineBox.PlayAni(0, mashine, true);
                this.IsShow = false;
                this.Factory.FallBackWorkerMan();

                GameCtrl.S.CannotSell = false;
            });
        }

        /// <summary>
        /// Stops the auto-leave timer before End, since End does not stop it.
        /// </summary>
        public void Leave()
        {
            if (Wait != null)
            {
                Wait.StopUpdate();
                Wait = null;
            }
            Log.e("Leave-End");
            End();
        }

        /// <summary>
        /// Null checks cover running from a timer after these objects are gone. The bubble uses
        /// content rows 1 to 3, and WorkerQuit is scheduled after 3 only inside the ButtleImg
        /// branch.
        /// </summary>
        private void End()
        {
            if (this.btn_Open != null)
            {
                this.btn_Open.enabled = false;
            }
            if (this.m_WorkerMan != null)
            {
               
                this.PlayAni(0, "walk", true);
            }

            if(ButtleImg != null)
            {
                ButtleImg.gameObject.SetActive(true);
                ButtleText.text = TDLanguageTable.Get(TDContentTable.GetData(UnityEngine.Random.Range(1, 4)).languageIndex);
                ButtleImg.rectTransform.DOScale(1, 0.2f);
                Timer.S.Post2Scale(WorkerQuit, 3);
            }
        }

        /// <summary>
        /// Kept in BackPF so Reset can stop it. After 0.5 it lerps from E back to S over 2, then
        /// clears IsShow, returns the figure to the factory and lets selling resume.
        /// </summary>
        private void WorkerQuit(int b)
        {
            this.ButtleImg.rectTransform.DOScale(0, 0.2f).OnComplete(() =>
            {
                ButtleImg.gameObject.SetActive(false);
            });

            float time = 0.5f;
            GameCtrl.S.CannotSell = true;
            BackPF = new ProcessFunction(time, 0, 1, 2, (a) =>
            {
                if (this.m_Rect != null)
                {
                    this.m_Rect.localPosition = Vector3.Lerp(E, S, a);
                }
            }, () =>
            {
                IsShow = false;
                this.Factory.FallBackWorkerMan();
                GameCtrl.S.CannotSell = false;
            });
        }

    }
}
