using System.Collections.Generic;
using Qarth;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// One station's table values at its current level.
    /// </summary>
    public class UIFactoryData
    {
        public BigInteger GetValueMin;
        public BigInteger BaseValue;
        public BigInteger UpCost;
        public int Intervalx1000;
        public int Interval;
    }

    /// <summary>
    /// A glass in flight on a machine: its pooled object and the fill and travel functions.
    /// </summary>
    public class GlassData
    {
        public GameObject Obj;
        public string PoolName;
        public ProcessFunction JuicePF;
        public ProcessFunction GlassPF;
    }

    /// <summary>
    /// A fruit in flight into the juice machine.
    /// </summary>
    public class FruitData
    {
        public GameObject Obj;
        public string PoolName;
        public ProcessFunction FruitPF;
    }

    /// <summary>
    /// The base of a juice or coffee station. Each CheckXValue() runs the overridden
    /// CheckXValue_value() and returns its field.
    /// </summary>
    public class UI_Factory
    {
        public int DataIndex;
        public int FactoryType;
        public int CurLevel;
        /// <summary>Runtime state: the station is open and playing.</summary>
        public bool IsUnlock;
        /// <summary>The saved unlock flag as last read.</summary>
        public bool IsUnLock;
        public bool IsCanUpdate;
        public bool IsShowedVIP;
        public BigInteger UnlockCost;
        public BigInteger addvalue = 1;
        public UIFactoryData uiFactoryData = new UIFactoryData();

        public string SpineSkinID;
        public string IconAtlas;
        public string GlassCupAtlas;
        public string WaterAtlas;
        public string MashineName;
        public string AnimString;
        public List<float> GlassPosX;
        public List<float> JuiceBoxPosX;
        public float ResScale = 1f;
        public int minWorkerMan = 20;
        public int maxWorkerMan = 40;

        public GameObject m_Root;
        public RectTransform m_RectTransform;
        public GameObject UnlockOBJ;
        public GameObject Tips;
        public Button LevelUpBtn;
        public SkeletonGraphic Curtain;
        public SkeletonGraphic m_PersonBox;
        public UI_MachineBox m_MachineBox;
        public UI_WorkerMan m_WorkerMan;
        public UI_ShopTips ui_ShopMan;

        protected ResLoader m_FactoryBGLoader;
        protected ResLoader m_UnlockIconLoader;
        protected ResLoader m_FactoryIconLoader;

        protected BigInteger everyGlassValue;
        protected BigInteger checkShopValue;
        protected BigInteger checkMinValue;
        protected BigInteger checkSecondValue;

        public BigInteger EveryGlassValue()
        {
            EveryGlassValue_value();
            return everyGlassValue;
        }

        public BigInteger CheckShopValue()
        {
            CheckShopValue_value();
            return checkShopValue;
        }

        public BigInteger CheckMinValue()
        {
            CheckMinValue_value();
            return checkMinValue;
        }

        public BigInteger CheckSecondValue()
        {
            CheckSecondValue_value();
            return checkSecondValue;
        }

        public string GetAnimString()
        {
            GetAnimString_value();
            return AnimString;
        }

        /// <summary>
        /// The machine stage: 1 up to level 30, 2 up to 60, 3 above.
        /// </summary>
        public int GetAnimLevel()
        {
            if (CurLevel <= 30)
            {
                return 1;
            }
            return CurLevel <= 60 ? 2 : 3;
        }

        public bool GetActive()
        {
            return IsUnlock;
        }

        /// <summary>
        /// Fills the level-up button's ring with the progress through the current 30-level stage.
        /// </summary>
        public void CheckLevelDur()
        {
            if (Tips == null)
            {
                return;
            }
            int stageStart = (GetAnimLevel() - 1) * 30;
            Tips.transform.GetChild(0).GetComponent<Image>().fillAmount = (CurLevel - stageStart) / 30f;
        }

        /// <summary>
        /// Coins burst from the given button.
        /// </summary>
        public void PlayMoneyEffect(Transform parent)
        {
            PlayEffect("MoneyEffect", parent);
        }

        /// <summary>
        /// The celebration over the station, after an unlock, a grade or the top level.
        /// </summary>
        public void PlayHOHOEffect(int a)
        {
            PlayEffect("HOHOEffect", m_RectTransform);
        }

        private void PlayEffect(string name, Transform parent)
        {
            if (parent == null)
            {
                return;
            }
            GameObject effect = name.LoadRes();
            effect.transform.SetParent(parent, false);
            Object.Destroy(effect, 1f);
        }

        public virtual void EveryGlassValue_value() { }
        public virtual void CheckShopValue_value() { }
        public virtual void CheckMinValue_value() { }
        public virtual void CheckSecondValue_value() { }
        public virtual void GetAnimString_value() { }
        public virtual void CheckCoinUnlock() { }
        public virtual void CheckUpCost() { }
        public virtual void OnUpdateUIReward() { }
        public virtual void CheckUpdate() { }
        public virtual void RestFactory() { }
        public virtual void FallBackWorkerMan() { }
        public virtual void ShowShopMan(UI_ShopTips shopMan) { }
        public virtual void ClearFactory() { }
    }
}
