/*
 * Shows loading progress from LoadingPanelDur events. Each event adds param[1] to the fill and
 * shows the param[0] tip with a percentage, and the panel unsubscribes and closes itself once a
 * single increment reaches 1.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class LoadingPanel : AbstractAnimPanel {

		[SerializeField] private Text btn_Tips;
		[SerializeField] private Image Img_Dur;

		float m_CurDur = 0f;

		protected override void OnUIInit()
		{
			base.OnUIInit();
			EventSystem.S.Register(EventID.LoadingPanelDur, LoadingPanelDur);
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			Img_Dur.fillAmount = this.m_CurDur = 0f;
			btn_Tips.text = null;
		}

		void Back()
		{
			EventSystem.S.UnRegister(EventID.LoadingPanelDur, LoadingPanelDur);
			CloseSelfPanel();
		}

		/// <summary>
		/// For example, increments 0.3 then 0.5 give fill 0.8 and "80%". The percent is capped at
		/// 100, and closing depends only on the single increment, not on the running total.
		/// </summary>
		void LoadingPanelDur(int key, params object[] param)
		{
			float dur = float.Parse(param[1].ToString());
			this.m_CurDur += dur;
			Img_Dur.fillAmount = m_CurDur;
			btn_Tips.text = param[0].ToString() + "     " + (int)Mathf.Min(100, m_CurDur * 100) + "%";
			if (dur >= 1f)
			{
				Back();
			}
		}
	}
}
