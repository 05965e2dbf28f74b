// Stand-in for the Qarth framework's save and number helpers: IDataClass, DataDirtyHandler, DataClassHandler
// (a JSON save under the persistent data path), BigInteger and StringHelper.
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Num = System.Numerics.BigInteger;

namespace Qarth
{
    public class DataDirtyRecorder
    {
        public bool isDirty { get; private set; }
        public void SetDirty() { isDirty = true; }
        public void ClearDirty() { isDirty = false; }
    }

    public class DataDirtyHandler
    {
        protected DataDirtyRecorder m_Recorder;
        public void SetDirtyRecorder(DataDirtyRecorder recorder) { m_Recorder = recorder; }
        public void SetDataDirty() { m_Recorder?.SetDirty(); }
    }

    public abstract class IDataClass : DataDirtyHandler
    {
        public abstract void InitWithEmptyData();
        public abstract void OnDataLoadFinish();
    }

    /// <summary>Keeps one save object as JSON in the persistent data path: loaded once, written on Save.</summary>
    public static class DataClassHandler<T> where T : IDataClass, new()
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };
        static T s_Data;
        public static T data { get { return s_Data; } }
        static DataClassHandler() { Engine.OnReset += () => s_Data = null; }
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json"); } }

        public static void Load()
        {
            if (s_Data != null) return;
            if (File.Exists(FilePath))
            {
                s_Data = JsonSerializer.Deserialize<T>(File.ReadAllText(FilePath), s_Options);
                s_Data.OnDataLoadFinish();
            }
            else
            {
                s_Data = new T();
                s_Data.InitWithEmptyData();
            }
        }

        public static void Save()
        {
            if (s_Data != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Data, s_Options));
        }
    }

    /// <summary>An integer of any size.</summary>
    public struct BigInteger : IComparable<BigInteger>
    {
        readonly Num m_Value;
        BigInteger(Num v) { m_Value = v; }
        public BigInteger(long v) { m_Value = v; }
        public BigInteger(string s) { m_Value = Num.TryParse(s ?? "", out var v) ? v : (decimal.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? new Num(d) : Num.Zero); }
        public BigInteger(BigInteger b) { m_Value = b.m_Value; }

        public static implicit operator BigInteger(long v) { return new BigInteger(v); }
        public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.m_Value + b.m_Value); }
        public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.m_Value - b.m_Value); }
        public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.m_Value * b.m_Value); }
        public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.m_Value / b.m_Value); }
        public static BigInteger operator %(BigInteger a, BigInteger b) { return new BigInteger(a.m_Value % b.m_Value); }
        public static bool operator <(BigInteger a, BigInteger b) { return a.m_Value < b.m_Value; }
        public static bool operator >(BigInteger a, BigInteger b) { return a.m_Value > b.m_Value; }
        public static bool operator <=(BigInteger a, BigInteger b) { return a.m_Value <= b.m_Value; }
        public static bool operator >=(BigInteger a, BigInteger b) { return a.m_Value >= b.m_Value; }
        public static bool operator ==(BigInteger a, BigInteger b) { return a.m_Value == b.m_Value; }
        public static bool operator !=(BigInteger a, BigInteger b) { return a.m_Value != b.m_Value; }
        public int CompareTo(BigInteger o) { return m_Value.CompareTo(o.m_Value); }
        public override bool Equals(object o) { return o is BigInteger b && b.m_Value == m_Value; }
        public override int GetHashCode() { return m_Value.GetHashCode(); }
        public override string ToString() { return m_Value.ToString(); }
        public double ToDouble() { return (double)m_Value; }
    }

    public static class StringHelper
    {
        static readonly string[] s_Units = { "", "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee", "ff", "gg", "hh", "ii", "jj" };

        /// <summary>1234 -> "1.23K": three significant figures and a unit for every thousand.</summary>
        public static string FormatBigMoney(this BigInteger value)
        {
            var s = value.ToString();
            bool negative = s.StartsWith("-");
            if (negative) s = s.Substring(1);
            int unit = (s.Length - 1) / 3;
            if (unit == 0) return (negative ? "-" : "") + s;
            unit = Math.Min(unit, s_Units.Length - 1);
            int whole = s.Length - unit * 3;
            var text = s.Substring(0, whole);
            var frac = s.Substring(whole, Math.Max(0, 3 - whole)).TrimEnd('0');
            return (negative ? "-" : "") + text + (frac.Length > 0 ? "." + frac : "") + s_Units[unit];
        }
    }
}
