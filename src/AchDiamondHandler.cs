/*
 * Pays out an achievement's diamond reward by parsing param[0] as the achievement index and adding
 * that entry's current reward count as factory diamonds.
 */
using UnityEngine;

using Qarth;
namespace SydaTia.Game
{
    public class AchDiamondHandler : IAchievementHandler
    {
        public void handler(TDSelfAchievement tdAchievement, params object[] param)
        {
            int index = int.Parse(param[0].ToString());
            int diamond = DataClassHandler<GameData>.data.AchievementData.GetAchData(index).CurRewardCount;
            DataClassHandler<GameData>.data.AddCoin(new BigInteger(diamond), GameCtrl.S.FactoryDiamond);
        }
    }
}
