/*
 * Pays out an achievement's coin reward: param[0] is parsed as the achievement index, and that
 * entry's current reward count is logged and added as factory coins.
 */
using System;
using UnityEngine;

using Qarth;
namespace SydaTia.Game
{
    public class AchCoinsHandler : IAchievementHandler
    {
        public void handler(TDSelfAchievement tdAchievement, params object[] param)
        {
            int index = int.Parse(param[0].ToString());
            int skinCoinsCount = DataClassHandler<GameData>.data.AchievementData.GetAchData(index).CurRewardCount;
            Log.e("Index : " + index + "    Count : " + skinCoinsCount);
            DataClassHandler<GameData>.data.AddCoin(new BigInteger(skinCoinsCount), GameCtrl.S.FactoryCoin);
        }
    }
}
