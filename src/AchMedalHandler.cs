/*
 * Pays out an achievement's medal reward: param[0] is parsed as the achievement index, and that
 * entry's current reward count is logged and added as factory medals.
 */
using System;
using UnityEngine;

using Qarth;
namespace SydaTia.Game
{
    public class AchMedalHandler : IAchievementHandler
    {
        public void handler(TDSelfAchievement tdAchievement, params object[] param)
        {
            int index = int.Parse(param[0].ToString());
            int medalCount = DataClassHandler<GameData>.data.AchievementData.GetAchData(index).CurRewardCount;
            Log.e("Index : " + index + "    Count : " + medalCount);
            DataClassHandler<GameData>.data.AddCoin(new BigInteger(medalCount), GameCtrl.S.FactoryMedal);          
        }
    }
}
