// Stand-in for the Qarth framework's tables: TableMgr, the tab-separated reader, EInt and the framework's own tables.
// Written from the game's calls, not from any published framework.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Qarth
{
    public delegate void DTableOnParse(byte[] data);

    public class TDTableMetaData
    {
        public DTableOnParse onParse { get; }
        public string tableName { get; }
        public TDTableMetaData(DTableOnParse parse, string name) { onParse = parse; tableName = name; }
    }

    public static class TableConfig
    {
        public static TDTableMetaData[] preLoadTableArray;
        public static TDTableMetaData[] delayLoadTableArray;
    }

    /// <summary>Reads each table from Resources/Table/&lt;name&gt;.txt beside the program, one a frame.</summary>
    public class TableMgr : TSingleton<TableMgr>
    {
        public IEnumerator PreReadAll(Action onFinish) { return ReadAll(TableConfig.preLoadTableArray, onFinish); }

        public IEnumerator ReadAll(TDTableMetaData[] tables, Action onFinish)
        {
            foreach (var t in tables)
            {
                var path = Path.Combine(Application.dataPath, "Resources", "Table", t.tableName + ".txt");
                if (!File.Exists(path)) Log.w("Missing table " + t.tableName);
                else t.onParse(File.ReadAllBytes(path));
                yield return null;
            }
            onFinish?.Invoke();
        }
    }

    /// <summary>Tab-separated rows under a header line; cells are read in file order, unknown columns skipped.</summary>
    public class DataStreamReader
    {
        readonly string[] m_Header;
        readonly List<string[]> m_Rows;
        int[] m_FieldIndex;
        int m_Row = -1, m_Col = -1;

        public DataStreamReader(byte[] data)
        {
            var lines = Encoding.UTF8.GetString(data).TrimStart('\uFEFF').Split('\n').Select(l => l.TrimEnd('\r')).ToList();
            m_Header = lines.Count > 0 ? lines[0].Split('\t') : new string[0];
            m_Rows = lines.Skip(1).Where(l => l.Trim().Length > 0).Select(l => l.Split('\t')).ToList();
        }

        public int GetRowCount() { return m_Rows.Count; }

        public int[] GetFieldIndex(Dictionary<string, int> map)
        {
            m_FieldIndex = m_Header.Select(h => map.TryGetValue(h.Trim(), out var i) ? i : -1).ToArray();
            return m_FieldIndex;
        }

        /// <summary>The column of the next known cell on the current row, or -1 at its end (the next call starts the next row).</summary>
        public int MoreFieldOnRow()
        {
            if (m_Col < 0) m_Row++;
            do m_Col++; while (m_Col < m_Header.Length && m_FieldIndex[m_Col] < 0);
            if (m_Col < m_Header.Length) return m_Col;
            m_Col = -1;
            return -1;
        }

        string Cell { get { var row = m_Rows[m_Row]; return m_Col < row.Length ? row[m_Col].Trim() : ""; } }
        public string ReadString() { return Cell; }
        public int ReadInt() { return Cell.Length == 0 ? 0 : int.Parse(Cell); }
    }

    /// <summary>An int kept masked in memory.</summary>
    public struct EInt
    {
        const int Mask = 0x5A5A5A5A;
        int m_Value;
        public static implicit operator EInt(int v) { return new EInt { m_Value = v ^ Mask }; }
        public static implicit operator int(EInt e) { return e.m_Value ^ Mask; }
        public override string ToString() { return ((int)this).ToString(); }
    }

    /// <summary>A framework table of Key/Value rows.</summary>
    public class TDKeyValueTable
    {
        readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();
        public TDTableMetaData metaData { get; }
        public TDKeyValueTable(string name) { metaData = new TDTableMetaData(Parse, name); }
        public int count { get { return m_Values.Count; } }
        public string Get(string key) { return m_Values.TryGetValue(key, out var v) ? v : null; }
        void Parse(byte[] data)
        {
            m_Values.Clear();
            var reader = new DataStreamReader(data);
            var index = reader.GetFieldIndex(new Dictionary<string, int> { { "Key", 0 }, { "Value", 1 } });
            for (int r = 0; r < reader.GetRowCount(); r++)
            {
                string key = null, value = null;
                for (int c; (c = reader.MoreFieldOnRow()) != -1;)
                    if (index[c] == 0) key = reader.ReadString(); else value = reader.ReadString();
                if (key != null) m_Values[key] = value;
            }
            Log.i("Parse Success " + metaData.tableName);
        }
    }

    public static class TDConstTable
    {
        static readonly TDKeyValueTable s_Table = new TDKeyValueTable("Const");
        public static TDTableMetaData metaData { get { return s_Table.metaData; } }
        /// <summary>Checks that each name of the enum has its row.</summary>
        public static void InitArrays(Type enumType)
        {
            foreach (var v in Enum.GetValues(enumType)) if (s_Table.Get(v.ToString()) == null) Log.w("Missing const " + v);
        }
    }

    public static class TDLanguageTable
    {
        static readonly TDKeyValueTable s_Table = new TDKeyValueTable("Language");
        public static TDTableMetaData metaData { get { return s_Table.metaData; } }
        public static TDTableMetaData GetLanguageMetaData() { return s_Table.metaData; }
        public static void Parse(byte[] data) { s_Table.metaData.onParse(data); }
        public static string Get(string key)
        {
            var v = s_Table.Get(key);
            if (v == null) { Log.w("Missing language key " + key); return key; }
            return v.Replace("\\n", "\n");
        }
    }

    public static class TDRemoteConfigTable
    {
        static readonly TDKeyValueTable s_Table = new TDKeyValueTable("RemoteConfig");
        public static TDTableMetaData metaData { get { return s_Table.metaData; } }
        public static string GetValue(string key) { return s_Table.Get(key); }
    }

    public static class TDGuideTable { public static TDTableMetaData metaData { get; } = new TDKeyValueTable("Guide").metaData; }
    public static class TDGuideStepTable { public static TDTableMetaData metaData { get; } = new TDKeyValueTable("GuideStep").metaData; }
    public static class TDAdConfigTable { public static TDTableMetaData metaData { get; } = new TDKeyValueTable("AdConfig").metaData; }
    public static class TDAdPlacementTable { public static TDTableMetaData metaData { get; } = new TDKeyValueTable("AdPlacement").metaData; }
    public static class TDSocialAdapterTable { public static TDTableMetaData metaData { get; } = new TDKeyValueTable("SocialAdapter").metaData; }
    public static class TDAppConfigTable { public static TDTableMetaData metaData { get; } = new TDKeyValueTable("AppConfig").metaData; }

    public class TDPurchase
    {
        public string id { get; internal set; }
        public int itemID { get; internal set; }
        public int itemNum { get; internal set; }
        public int price { get; internal set; }
        public string localPriceString { get; set; }
        public string serviceKey { get; internal set; }
    }

    public static class TDPurchaseTable
    {
        static readonly List<TDPurchase> s_Rows = new List<TDPurchase>();
        public static TDTableMetaData metaData { get; } = new TDTableMetaData(Parse, "Purchase");
        public static List<TDPurchase> dataList { get { return s_Rows; } }
        public static TDPurchase GetData(string id) { return s_Rows.Find(r => r.id == id); }

        static void Parse(byte[] data)
        {
            s_Rows.Clear();
            var reader = new DataStreamReader(data);
            var index = reader.GetFieldIndex(new Dictionary<string, int> { { "Id", 0 }, { "ItemID", 1 }, { "ItemNum", 2 }, { "Price", 3 }, { "ServiceKey", 4 } });
            for (int r = 0; r < reader.GetRowCount(); r++)
            {
                var row = new TDPurchase();
                for (int c; (c = reader.MoreFieldOnRow()) != -1;)
                    switch (index[c])
                    {
                        case 0: row.id = reader.ReadString(); break;
                        case 1: row.itemID = reader.ReadInt(); break;
                        case 2: row.itemNum = reader.ReadInt(); break;
                        case 3: row.price = reader.ReadInt(); break;
                        case 4: row.serviceKey = reader.ReadString(); break;
                    }
                s_Rows.Add(row);
            }
            Log.i("Parse Success Purchase");
        }
    }
}
