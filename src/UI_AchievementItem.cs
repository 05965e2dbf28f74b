/*
 * Holds the collect button and the current card for one achievement. Init wires the button to the
 * card's Collect. LoadNextCell clones the card 750 units to the right, moves the button's listener
 * from the old card to the clone and initializes the clone with the same data. CellMoveEffect
 * slides the clone to x 0 and then enables the button if the data can be collected again.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class UI_AchievementItem : TMonoSingleton<UI_AchievementItem>
    {
        public Button btn_Collect;
        public UI_AchievementCell m_Cell;
        public AchData m_data;
        private ResLoader m_loader;
        public Text txt_introduction;
        
        public void Init(AchData data, ResLoader resloader)
        {
            //初始化自身的cell
            m_data = data;
            m_loader = resloader;
            m_Cell.Init(data, resloader, this);
            btn_Collect.onClick.AddListener(m_Cell.Collect);
            return;
        }

        //点击后生成下一个Cell
        public void LoadNextCell()
        {
            //加载对应ui，挂载父物体并初始化
            GameObject newcell = Object.Instantiate(m_Cell.gameObject);
            newcell.transform.SetParent(this.transform, false);
            newcell.transform.localPosition = m_Cell.transform.localPosition + new Vector3(750, 0, 0);

            // The old listener is removed first so that one click cannot collect on both cards.
            btn_Collect.onClick.RemoveListener(m_Cell.Collect);

            //获取脚本再次初始化
            m_Cell = newcell.GetComponent<UI_AchievementCell>();
            m_Cell.Init(m_data, m_loader, this);

            //添加收集按钮
            btn_Collect.onClick.AddListener(m_Cell.Collect); 
        }

        public void CellMoveEffect()
        {
            m_Cell.transform.DOLocalMoveX(0, 0.5f).OnComplete(() => { btn_Collect.interactable = m_data.IsCanCollect; });
        }
    }
}
