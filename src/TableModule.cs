/*
 * Loads config tables through TableMgr on coroutines and exposes a flag that LoadTableNode waits
 * on. On awake it fills the preload and delay lists, clears the flag and starts preloading.
 * SwitchLanguage re-reads the language table for a key, keeping the flag false until that read
 * ends.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class TableModule : AbstractModule
    {
        /// <summary>
        /// False while a read is running; both completion callbacks set it true.
        /// </summary>
        private bool m_IsTableLoadFinish;
        
        public bool isTableLoadFinish
        {
            get { return m_IsTableLoadFinish; }
        }


        public void SwitchLanguage(string key)
        {
            // Only the language table is re-read, from its name suffixed with the key.
            TDTableMetaData[] arr = 
            {
                new TDTableMetaData(TDLanguageTable.Parse, FormatTableName(TDLanguageTable.metaData.tableName, key))
            };

            m_IsTableLoadFinish = false;
            actor.StartCoroutine(TableMgr.S.ReadAll(arr, OnLanguageSwitchLoadFinish));
        }

        private string FormatTableName(string rawName, string key)
        {
            // For example, raw name "Language" and key "en" give "Language_en".
            return string.Format("{0}_{1}", rawName, key);
        }

        protected override void OnComAwake()
        {
            InitPreLoadTableMetaData();
            InitDelayLoadTableMetaData();
            m_IsTableLoadFinish = false;
            // Both metadata arrays are assigned before the preload coroutine starts.
            actor.StartCoroutine(TableMgr.S.PreReadAll(OnTableLoadFinish));
        }

        private void OnLanguageSwitchLoadFinish()
        {
            m_IsTableLoadFinish = true;
            Log.i("OnLanguageSwitchLoadFinish.");
        }

        private void OnTableLoadFinish()
        {
            // Const arrays are built from ConstType before the flag is raised, so a waiting
            // startup step sees them ready.
            TDConstTable.InitArrays(typeof(ConstType));
            m_IsTableLoadFinish = true;
        }

        private void InitPreLoadTableMetaData()
        {
            // Framework tables come first, then game tables; the language table's metadata comes
            // from a method rather than a field.
            TableConfig.preLoadTableArray = new TDTableMetaData[] { 
                TDConstTable.metaData,
                TDLanguageTable.GetLanguageMetaData(),
                TDGuideTable.metaData,
                TDGuideStepTable.metaData,
                TDAdConfigTable.metaData,
                TDAdPlacementTable.metaData,
                TDSocialAdapterTable.metaData, 
                TDPurchaseTable.metaData, 
                TDRemoteConfigTable.metaData, 
                TDAppConfigTable.metaData, 
                //游戏数据表
                TDFruitsTable.metaData,
                TDSellTable.metaData,
                TDFruitsLevelTable.metaData,
                TDWheelTable.metaData,
                TDSelfAchievementTable.metaData,
                TDJuiceManTable.metaData,
                TDContentTable.metaData,
                TDGuideWordsTable.metaData,
                TDJuicemanNameTable.metaData,

                TDCoffeeLevelTable.metaData,
                TDCoffeeTable.metaData,
                TDCoffeeManTable.metaData,
                TDCoffeemanNameTable.metaData,
                TDCoffeeSellTable.metaData
            };
        }

        private void InitDelayLoadTableMetaData()
        {
            // No table is deferred; the delay list is empty.
            TableConfig.delayLoadTableArray = new TDTableMetaData[]
            {
            };
        }
    }
}
