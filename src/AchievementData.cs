/*
 * Keeps the player's progress on each achievement from TDSelfAchievementTable and moves it through
 * the table's stages. AchievementData owns the stored list and a lazily built id lookup over the
 * same objects, and hands each entry the shared dirty recorder so changes reach the save.
 * InitAchievementData seeds any missing ids. AddAchievementCount passes one unit of progress to
 * AchData.AddDur, which flags a stage as collectable once its target is met. Collect pays that
 * stage out through the table's named handler and then calls AchData.Collect to load the next
 * target and reward from the '|'-separated table strings.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// 当前成就/任务/心愿的进度 存储类
    /// </summary>
    public class AchievementData : DataDirtyHandler
    {
        /// <summary>
        /// AchievementDataLists is the kept form of the data, while Dic_AchData is a lookup over
        /// the same objects; every new entry must go into both, as InitAchievementData does.
        /// </summary>
        public List<AchData> AchievementDataLists;
        Dictionary<int,AchData> Dic_AchData;
        public AchievementData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }
        /// <summary>
        /// 获取缓存成就
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, AchData> GetAchData()
        {

            // The dictionary is built only on the first call, so an entry added straight to the
            // list afterwards is never seen by lookups.
            if (Dic_AchData == null)
            {
                Dic_AchData = new Dictionary<int, AchData>();

                if(AchievementDataLists == null)
                {
                    AchievementDataLists = new List<AchData>();
                }
                else
                {

                    // Each kept entry is given this object's recorder so its own SetDataDirty
                    // calls reach the same save; two entries with the same id make Dictionary.Add
                    // throw.
                    for (int i = AchievementDataLists.Count - 1; i >= 0; i--)
                    {
                        AchievementDataLists[i].SetDirtyRecorder(m_Recorder);
                        Dic_AchData.Add(AchievementDataLists[i].id, AchievementDataLists[i]);
                    }
                }
            }
            return Dic_AchData;
        }
        /// <summary>
        /// 初始化该存储数据类
        /// </summary>
        public void InitAchievementData()
        {
            // The loop counter is used as the achievement id, so table ids are taken to run from 1
            // to Count; ids already present keep their progress untouched.
            for (int i = 1; i <= TDSelfAchievementTable.dataList.Count; i++)
            {
                TDSelfAchievement data = TDSelfAchievementTable.GetData(i);
                if (!GetAchData().ContainsKey(i))
                {
                    // For a targetDur of "10|50|100" and rewCount of "5|10|20", this gives MaxRank
                    // 3, NextDur 10 and CurRewardCount 5; a non-numeric first part makes int.Parse
                    // throw.
                    AchData Ach = new AchData
                    {
                      id = i,
                      intrduction = data.intrduction,
                      IsOver  = false,
                      IsCanCollect = false,
                      CurRank = 0,
                      MaxRank = data.targetDur.Split('|').Length,
                      RankDurStr = data.targetDur,
                      RewardCountStr = data.rewCount,
                      CurDur = 0,
                      NextDur = int.Parse(data.targetDur.Split('|')[0]),
                      CurRewardCount = int.Parse(data.rewCount.Split('|')[0]),
                      RewardCountIndex = 0,
                    };
                    Ach.SetDirtyRecorder(m_Recorder);
                    GetAchData().Add(Ach.id,Ach);
                    AchievementDataLists.Add(Ach);
                }
            }
            SetDataDirty();
        }

        /// <summary>
        /// 返回特定键值的成就数据；
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AchData GetAchData(int id)
        {
            // Returns null for an id with no entry.
            AchData data = null;
            GetAchData().TryGetValue(id, out data);
            return data;
        }
        /// <summary>
        /// 添加成就任务的进度，返回当前进度，每次完成任务，会调用一次，并去根据表的数据，更新进行下一轮的操作
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int AddAchievementCount(int id)
        {
            int value = 0;
            // An unknown id returns 0 but still marks the data dirty; indexing Dic_AchData below
            // is safe because GetAchData in the condition has already built it.
            if (GetAchData().ContainsKey(id))
            {
                value = Dic_AchData[id].AddDur();
            }
            SetDataDirty();
            return value;
        }
        /// <summary>
        /// 领取成就任务奖励，领取成就奖励发送信号，并再每次领取的时候，根据对应的表修改下一次的进度和奖励
        /// </summary>
        /// <param name="id"></param>
        public void Collect(int id)
        {
            // OnCollectAchievement is sent before the stage advances, so listeners see the stage
            // that was collected; a stage that is not ready to collect pays nothing.
            if (GetAchData().ContainsKey(id) && Dic_AchData[id].IsCanCollect)
            {
                EventSystem.S.Send(EventID.OnCollectAchievement,id);
                TDSelfAchievement data = TDSelfAchievementTable.GetData(id);
                // The handler named in the table pays out the reward of the stage being collected,
                // before the stage advances; a name with no registered handler fails here.
                AchievementHandlerMgr.S.GetHandlerByName(data.handlerName).handler(data, id);
                Dic_AchData[id].Collect();
                SetDataDirty();
            }
        }

    }
    /// <summary>
    /// One achievement's progress: CurDur counts toward NextDur, and RankDurStr and RewardCountStr
    /// hold every stage's target and reward, one per '|'-separated part, with CurRank picking the
    /// current one.
    /// </summary>
    public class AchData : DataDirtyHandler
    {
        public int id;
        /// <summary>
        /// 可领取
        /// </summary>
        public bool IsCanCollect;
        public int CurRank;
        public int MaxRank;
        public int CurDur;
        public int NextDur;
        public int CurRewardCount;
        public int RewardCountIndex;
        public bool IsOver;
        public string intrduction;
        public string RankDurStr;
        public string RewardCountStr;
        public int AddDur()
        {
            // No progress counts while a stage waits to be collected or after the last stage; the
            // call returns NextDur and sends no events.
            if(IsCanCollect || IsOver)
            {
                return NextDur;
            }
            CurDur++;
            // With NextDur 10 and CurDur 9, this call brings CurDur to 10, flags the stage as
            // collectable and queues one tip; later calls stop at the guard above until Collect
            // runs.
            if (CurDur >= NextDur)
            {
                CurDur = NextDur;
                IsCanCollect = true;
                // The language entry is used as a format string, with the stage target filled in
                // as its first argument.
                string tips = string.Format(TDLanguageTable.Get(TDSelfAchievementTable.GetData(id).languageIntrduction), NextDur.ToString());
                GameCtrl.S.AddAchievementTipsList(tips);
                EventSystem.S.Send(EventID.OnAchievementRedPoint);
            }
            SetDataDirty();
            // Sent on every counted call, whether or not the stage was reached.
            EventSystem.S.Send(EventID.OnAddAchievement, id);
            return CurDur;
        }
        public void Collect()
        {
            if (IsCanCollect)
            {
                // CurRank and RewardCountIndex move together, and CurDur is not reset, so progress
                // is cumulative: after collecting the 10 stage of "10|50|100", counting goes on
                // from 10 toward 50.
                CurRank++;
                RewardCountIndex++;
                // With MaxRank 3, the third collect brings CurRank to 3 and ends the achievement,
                // and NextDur keeps its last target.
                if (CurRank >= MaxRank)
                {
                    IsOver = true;
                    IsCanCollect = false;
                }
                else
                {
                    CurRewardCount = int.Parse(RewardCountStr.Split('|')[RewardCountIndex]);
                    NextDur = int.Parse(RankDurStr.Split('|')[CurRank]);
                    IsCanCollect = false;
                    EventSystem.S.Send(EventID.OnFreshAchievement, id);
                }
                SetDataDirty();
            }
        }
    }
}
