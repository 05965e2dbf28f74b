/*
 * Records which guide steps are finished, in a list plus a dictionary keyed by step id that is
 * built lazily from it. The constructor seeds steps 0 to 3 as unfinished. GetMyGuideData(id)
 * returns null for an unknown step. SetMyGuideFinish marks a step done and adds it if it is
 * absent, keeping both collections in step.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class MyGuideData : DataDirtyHandler
    {
        public List<MyGuideStepData> lstMyGudieStepData;
        private Dictionary<int, MyGuideStepData> Dict_MyGuideData;

        /// <summary>
        /// Seeds steps 0 to 3 through GetMyGuideData, which also creates the list on this first
        /// call. Four matches the MyGuideToTalStep value that GameData sets.
        /// </summary>
        public MyGuideData()
        {
            for (int i = 0; i < 4; ++i)
            {
                if (!GetMyGuideData().ContainsKey(i))
                {
                    MyGuideStepData record = new MyGuideStepData
                    {
                        m_id = i,
                        m_isFinish = false
                    };
                    record.SetDirtyRecorder(m_Recorder);
                    GetMyGuideData().Add(i, record);
                    lstMyGudieStepData.Add(record);
                }
            }
            SetDataDirty();
        }

        /// <summary>
        /// Builds the lookup once and hands the recorder to each row read from the list. A repeated
        /// m_id makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, MyGuideStepData> GetMyGuideData()
        {
            if (null == Dict_MyGuideData)
            {
                Dict_MyGuideData = new Dictionary<int, MyGuideStepData>();
                if (lstMyGudieStepData == null)
                {
                    lstMyGudieStepData = new List<MyGuideStepData>();
                }
                else
                {
                    for (int i = lstMyGudieStepData.Count - 1; i >= 0; --i)
                    {
                        lstMyGudieStepData[i].SetDirtyRecorder(m_Recorder);
                        Dict_MyGuideData.Add(lstMyGudieStepData[i].m_id, lstMyGudieStepData[i]);
                    }
                }
            }
            return Dict_MyGuideData;
        }

        /// <summary>
        /// Returns null when no step has that id.
        /// </summary>
        public MyGuideStepData GetMyGuideData(int id)
        {
            MyGuideStepData MyGuideData = null;
            GetMyGuideData().TryGetValue(id, out MyGuideData);
            return MyGuideData;
        }

        public void SetMyGuideFinish(int id)
        {

            // An unknown id is added as a finished step.
            if (GetMyGuideData().ContainsKey(id))
            {
                Dict_MyGuideData[id].m_isFinish = true;
            }
            else
            {
                MyGuideStepData guideStepData = new MyGuideStepData();
                guideStepData.SetDirtyRecorder(m_Recorder);
                guideStepData.m_id = id;
                guideStepData.m_isFinish = true;
                GetMyGuideData().Add(id, guideStepData);
                lstMyGudieStepData.Add(guideStepData);
            }
            SetDataDirty();
        }

    }

    /// <summary>
    /// 记录引导步骤的数据（数据和配置两个，可以不一样，可以以配置为准）
    /// </summary>
    public class MyGuideStepData : DataDirtyHandler
    {
        /// <summary>
        /// The dictionary key, and unique within lstMyGudieStepData.
        /// </summary>
        public int m_id;          //引导步骤
        public bool m_isFinish;   //这一步是否完成
    }
}
