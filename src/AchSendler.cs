/*
 * Grants the achievement's fixed rewCount as factory coins and ignores any extra parameters.
 */
using UnityEngine;

using Qarth;
namespace SydaTia.Game
{
    public class AchSendler : IAchievementHandler
    {
        public void handler(TDSelfAchievement tdAchievement, params object[] param)
        {
            DataClassHandler<GameData>.data.AddCoin(new BigInteger(tdAchievement.rewCount), GameCtrl.S.FactoryCoin);
        }
    }
}
