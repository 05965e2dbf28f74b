/*
 * Shows a wheel reward as a floating image moving toward targetpos, with the amount string
 * WheelMgr reports for this wheel entry.
 */
using UnityEngine;
using UnityEngine.UI;

using Qarth;
namespace SydaTia.Game
{
    public class WheelCoinsHandler : IBaseHandler
    {
        public void handler(TDWheel tdWheel, Transform parent, Vector3 targetpos, params object[] param)
        {
            GameExtensions.FloatImg(tdWheel.rewardType, parent, targetpos, new BigInteger(WheelMgr.S.GetRewardAmountStr(tdWheel.id)), true);
        }
    }
}
