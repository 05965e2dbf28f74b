using System;
using SydaTia.Game;
using UnityEngine;

/// <summary>
/// Runs on FunctionDelegate's per-frame Function: either one call after a delay, or a value moved
/// from one number to another over a duration (scaled time) with an update each frame and an end
/// call.
/// </summary>
public class ProcessFunction
{
    private float m_StartTime;
    private float m_Delay;
    private float m_From;
    private float m_To;
    private float m_Duration;
    private Action<float> m_Update;
    private function m_End;

    public ProcessFunction(float delay, function end) : this(delay, 0, 1, 0, (Action<float>)null, end)
    {
    }

    public ProcessFunction(float delay, int from, int to, float duration, function update, function end)
        : this(delay, from, to, duration, a => { if (update != null) update(); }, end)
    {
    }

    public ProcessFunction(float delay, float from, float to, float duration, Action<float> update, function end)
    {
        m_StartTime = Time.time;
        m_Delay = delay;
        m_From = from;
        m_To = to;
        m_Duration = duration;
        m_Update = update;
        m_End = end;
        FunctionDelegate.Instance.Function += Tick;
    }

    private void Tick()
    {
        float t = Time.time - m_StartTime - m_Delay;
        if (t < 0)
        {
            return;
        }
        float k = m_Duration <= 0 ? 1 : Mathf.Clamp01(t / m_Duration);
        if (m_Update != null)
        {
            m_Update(m_From + (m_To - m_From) * k);
        }
        if (k >= 1)
        {
            StopUpdate();
            if (m_End != null)
            {
                m_End();
            }
        }
    }

    public void StopUpdate()
    {
        FunctionDelegate.Instance.Function -= Tick;
    }

    public void StopUpdatef()
    {
        StopUpdate();
    }

    public void StopAddOnceUpdate()
    {
        StopUpdate();
    }
}
