/*
 * Fills one prize-wheel slot's label and icon from a TDWheel row; coin amounts are scaled by the
 * current reward per second.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;
namespace SydaTia.Game
{
    /// <summary>
    /// 转盘预制体
    /// </summary>
    public class WheelObjBase : MonoBehaviour
    {
        [SerializeField] private Text m_TxtDes;
        [SerializeField] private Image m_ImgIcon;
        public void UpdateUI(TDWheel tdWheel, WheelPanel panel,ResLoader m_loader)
        {
            // The label is set only when the amount is positive. A coin reward of '60' at 100 per
            // second shows 'x' with 6000 formatted, while other reward types show the raw amount.
            if (float.Parse(tdWheel.amount) > 0)
            {
                if (tdWheel.rewardType == Define.CURRENCY_COIN)
                {
                    m_TxtDes.text = string.Format("x{0}", StringHelper.FormatBigMoney(new BigInteger(tdWheel.amount) * GameCtrl.S.GetRewardPerSecond()));
                }
                else
                {
                    m_TxtDes.text = string.Format("x{0}", new BigInteger(tdWheel.amount));
                }
            }

            // The icon is looked up by desIcon in the wheel atlas and then resized to its native
            // size.
            m_ImgIcon.sprite = m_loader.FindSprite("WheelPanelAtlasSpritesData", tdWheel.desIcon);
            m_ImgIcon.SetNativeSize();
        }
    }
}
