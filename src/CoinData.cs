/*
 * Keeps the player's currency amounts, one record per currency id such as Define.CURRENCY_COIN and
 * CURRENCY_MEDAL, each holding its amount as BigInteger text in Count. The stored list and a
 * lazily built id lookup share the same objects, and each record gets the shared dirty recorder.
 * InitCoinData seeds the two currency ids at "0", and asking for any other id creates its record
 * on demand through UnlockNewTypeCoin, which sends OnCoinFresh. CoinBaseData parses Count, applies
 * the change, floors it at zero and writes the text back.
 */
using Qarth;
using System;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class CoinData : DataDirtyHandler
    {
        /// <summary>
        /// The list and dictionary hold the same objects; UnlockNewTypeCoin and InitCoinData add to
        /// both.
        /// </summary>
        public List<CoinBaseData> AllTypeCoinDataList;
        Dictionary<int, CoinBaseData> Dict_AllTypeCoinData;
        public CoinData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// 获取金币数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, CoinBaseData> GetAllTypeCoinData()
        {
            if (Dict_AllTypeCoinData == null)
            {
                Dict_AllTypeCoinData = new Dictionary<int, CoinBaseData>();
                if (AllTypeCoinDataList == null)
                {
                    AllTypeCoinDataList = new List<CoinBaseData>();
                }
                else
                {
                    // Stored records get this object's recorder; a currency id repeated in the
                    // list makes Dictionary.Add throw.
                    for (int i = AllTypeCoinDataList.Count - 1; i >= 0; i--)
                    {
                        AllTypeCoinDataList[i].SetDirtyRecorder(m_Recorder);
                        Dict_AllTypeCoinData.Add(AllTypeCoinDataList[i].id, AllTypeCoinDataList[i]);
                    }
                }
            }
            return Dict_AllTypeCoinData;
        }

        /// <summary>
        /// 获取特定类型货币堆数据
        /// </summary>
        /// <param name="id">类型ID</param>
        /// <returns></returns>
        public CoinBaseData GetAllTypeCoinData(int id)
        {
            // Never returns null: a missing id is created at "0".
            CoinBaseData data = null;
            GetAllTypeCoinData().TryGetValue(id, out data);
            if (data == null)
            {
                data = UnlockNewTypeCoin(id);
            }
            // A stored negative amount is rewritten to zero here, without marking the save dirty.
            if(new BigInteger(data.Count) <= 0)
            {
                data.Count = new BigInteger(0).ToString();
            }
            return data;
        }

        /// <summary>
        /// 初始化金币类型
        /// </summary>
        public void InitCoinData()
        {
            // The juice coins and medals are seeded, although the second comment calls the medals
            // diamonds.
            if (!GetAllTypeCoinData().ContainsKey(Define.CURRENCY_COIN))//是否有金币类型
            {
                CoinBaseData item = new CoinBaseData
                {
                    Count = "0",
                    id = Define.CURRENCY_COIN
                };
                item.SetDirtyRecorder(m_Recorder);
                GetAllTypeCoinData().Add(item.id, item);
                AllTypeCoinDataList.Add(item);
            }

            if (!GetAllTypeCoinData().ContainsKey(Define.CURRENCY_MEDAL))//是否有钻石类型
            {
                CoinBaseData item1 = new CoinBaseData
                {
                    Count = "0",
                    id = Define.CURRENCY_MEDAL
                };
                item1.SetDirtyRecorder(m_Recorder);
                GetAllTypeCoinData().Add(item1.id, item1);
                AllTypeCoinDataList.Add(item1);
            }
            SetDataDirty();
        }

        /// <summary>
        /// 解锁新的货币堆
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public CoinBaseData UnlockNewTypeCoin(int id)
        {
            // Uses Dictionary.Add, which throws if the id is already present, so this must only be
            // called for ids not yet in the data.
            CoinBaseData item = new CoinBaseData
            {
                id = id,
                Count = "0"
            };
            item.SetDirtyRecorder(m_Recorder);
            GetAllTypeCoinData().Add(id, item);
            AllTypeCoinDataList.Add(item);
            SetDataDirty();
            //通知金币数值刷新
            EventSystem.S.Send(EventID.OnCoinFresh,id);
            return item;
        }
    }
    /// <summary>
    /// 某一类金币/货币堆数据 基础数据
    /// </summary>
    public class CoinBaseData : DataDirtyHandler
    {
        /// <summary>
        /// 货币堆数据
        /// </summary>
        public int id;
        /// <summary>
        /// The amount is kept as text and parsed into a BigInteger on each change.
        /// </summary>
        public string Count;

        /// <summary>
        /// 加钱
        /// </summary>
        /// <param name="A">所要加的钱数</param>
        public void Add(BigInteger A)
        {
            // The result is floored at 0; neither Add nor Subtract marks the save dirty, so the
            // caller must do it.
            BigInteger temp = new BigInteger(Count) + A;
            if (temp <= 0)
            {
                temp = 0;
            }
            Count = temp.ToString();
        }

        /// <summary>
        /// 钱数归0
        /// </summary>
        public void Rest()
        {
            // Like Add and Subtract, this does not call SetDataDirty.
            BigInteger temp = new BigInteger(0);
            Count = temp.ToString();
        }

        /// <summary>
        /// 减钱
        /// </summary>
        /// <param name="A">所要减的钱数</param>
        public void Subtract(BigInteger A)
        {
            // Floored at zero: with Count "30", subtracting 50 leaves "0" rather than a negative
            // amount.
            BigInteger temp = new BigInteger(Count) - A;
            if (temp <= 0)//无负数的钱数情况
            {
                temp = 0;
            }
            Count = temp.ToString();
        }

    }
}
