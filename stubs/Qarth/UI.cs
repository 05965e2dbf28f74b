// Stand-in for the Qarth framework's UI: UIMgr, the panel table, panels and their base classes.
// Written from the game's calls, not from any published framework.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Qarth
{
    public enum EngineUI { FloatMessagePanel = 1, MsgBoxPanel, HighlightMaskPanel, GuideHandPanel, MaskPanel, ColorFadeTransition, RatePanel }
    public enum SDKUI { AdTestPanel = 50, NativeBannerTestPanel, AdDisplayer, FBTestPanel, FBLoginPanel, FBLogoutPanel, FBPlayerInfoPanel, FBRankPanel }
    public enum BackKeyCodeResult { NOT_PROCESS, PROCESS_AND_BLOCK, PROCESS_AND_PASS }

    public class PanelData
    {
        public static string PREFIX_PATH = "{0}";
        public int uiID;
        public string name;
        public string path;
        public bool singleton;
        public int cacheCount;
    }
    public class PageData { public static string PREFIX_PATH = "{0}"; }

    public static class UIDataTable
    {
        static readonly Dictionary<int, PanelData> s_Panels = new Dictionary<int, PanelData>();
        public static bool abMode { get; private set; }
        public static void SetABMode(bool ab) { abMode = ab; }
        public static void AddPanelData<T>(T uiID, Type type, string path, bool singleton = true, int cacheCount = 0) where T : IConvertible
        {
            int id = Convert.ToInt32(uiID);
            s_Panels[id] = new PanelData { uiID = id, name = uiID.ToString(), path = string.Format(PanelData.PREFIX_PATH, path), singleton = singleton, cacheCount = cacheCount };
        }
        public static PanelData Get(int id) { return s_Panels.TryGetValue(id, out var p) ? p : null; }
    }

    public abstract class AbstractPanel : MonoBehaviour
    {
        internal PanelData data;
        internal bool inited;
        internal readonly List<int> depends = new List<int>();
        public int uiID { get { return data == null ? -1 : data.uiID; } }

        protected virtual void OnUIInit() { }
        protected virtual void OnOpen() { }
        protected virtual void OnClose() { }
        protected virtual void OnPanelOpen(params object[] args) { }
        public virtual BackKeyCodeResult OnBackKeyDown() { return BackKeyCodeResult.NOT_PROCESS; }

        internal void DoOpen(object[] args)
        {
            if (!inited) { inited = true; OnUIInit(); }
            OnOpen();
            OnPanelOpen(args);
            Opened();
        }
        internal virtual void Opened() { }
        internal void DoClose() { OnClose(); }

        protected void CloseSelfPanel() { TMonoSingleton<UIMgr>.S.ClosePanel(this); }
        protected void OpenDependPanel<T>(T uiID, Action<AbstractPanel> listener = null, params object[] args) where T : IConvertible
        {
            int id = Convert.ToInt32(uiID);
            var panel = TMonoSingleton<UIMgr>.S.Open(id, false, args);
            if (panel == null) return;
            if (!depends.Contains(id)) depends.Add(id);
            panel.transform.SetSiblingIndex(transform.GetSiblingIndex());
            listener?.Invoke(panel);
        }
        protected void CloseDependPanel<T>(T uiID) where T : IConvertible
        {
            depends.Remove(Convert.ToInt32(uiID));
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(uiID);
        }
    }

    /// <summary>A panel that reports when its show and hide animations complete.</summary>
    public abstract class AbstractAnimPanel : AbstractPanel
    {
        internal override void Opened() { OnPanelShowComplete(); }
        protected virtual void OnPanelShowComplete() { }
        protected virtual void OnPanelHideComplete() { }
        protected void HideSelfWithAnim() { OnPanelHideComplete(); }
    }

    public class MaskPanel : AbstractPanel { }
    public class FloatMessagePanel : AbstractPanel
    {
        public void PlayFloatMessage(string msg, Vector3 from, Vector3 to) { Log.i("FloatMessage: " + msg); }
    }
    public class BaseLoginPanel : AbstractPanel { }
    public class BasePlatformPanel : AbstractPanel { }

    public class SoundButton : Button
    {
        public static string defaultClickSound = "s_Button";
    }

    public class FloatMessage : TSingleton<FloatMessage>
    {
        public void ShowMsg(string msg) { Log.i("FloatMessage: " + msg); }
    }

    /// <summary>Opens the panels registered in UIDataTable, one instance each, under the UI root.</summary>
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        readonly Dictionary<int, AbstractPanel> m_Open = new Dictionary<int, AbstractPanel>();
        readonly Dictionary<int, AbstractPanel> m_Cached = new Dictionary<int, AbstractPanel>();
        Transform m_Root;

        public Transform uiRoot
        {
            get
            {
                if (!m_Root) { m_Root = new GameObject("UIRoot").transform; Engine.uiRoot = m_Root; }
                return m_Root;
            }
        }

        public AbstractPanel OpenPanel<T>(T uiID, params object[] args) where T : IConvertible { return Open(Convert.ToInt32(uiID), false, args); }
        public AbstractPanel OpenTopPanel<T>(T uiID, Action<AbstractPanel> listener = null, params object[] args) where T : IConvertible
        {
            var panel = Open(Convert.ToInt32(uiID), true, args);
            if (panel != null) listener?.Invoke(panel);
            return panel;
        }

        internal AbstractPanel Open(int id, bool top, object[] args)
        {
            var data = UIDataTable.Get(id);
            if (data == null) { Log.e("Panel not registered: " + id); return null; }
            if (!m_Open.TryGetValue(id, out var panel))
            {
                if (m_Cached.TryGetValue(id, out panel)) m_Cached.Remove(id);
                else
                {
                    var prefab = Resources.Load(data.path) as GameObject;
                    var go = UnityEngine.Object.Instantiate(prefab, uiRoot);
                    go.name = data.name;
                    panel = go.GetComponent<AbstractPanel>();
                    if (panel == null) { Log.e("Panel prefab has no panel: " + data.path); UnityEngine.Object.Destroy(go); return null; }
                    panel.data = data;
                }
                m_Open[id] = panel;
                panel.gameObject.SetActive(true);
            }
            panel.transform.SetAsLastSibling();
            panel.DoOpen(args ?? new object[0]);
            return panel;
        }

        public AbstractPanel FindPanel<T>(T uiID) where T : IConvertible
        {
            return m_Open.TryGetValue(Convert.ToInt32(uiID), out var p) && p ? p : null;
        }

        public void ClosePanelAsUIID<T>(T uiID) where T : IConvertible
        {
            var p = FindPanel(uiID);
            if (p != null) ClosePanel(p);
        }

        public void ClosePanel(AbstractPanel panel)
        {
            if (panel == null || !m_Open.ContainsKey(panel.uiID) || m_Open[panel.uiID] != panel) return;
            m_Open.Remove(panel.uiID);
            foreach (var d in panel.depends.ToList()) ClosePanelAsUIID(d);
            panel.depends.Clear();
            panel.DoClose();
            if (panel.data.cacheCount > 0) { panel.gameObject.SetActive(false); m_Cached[panel.uiID] = panel; }
            else { panel.gameObject.SetActive(false); UnityEngine.Object.Destroy(panel.gameObject); }
        }
    }
}
