/*
 * Base class for tutorial sequences. init stores the UI controller and the input, start sets the
 * started flag, and update returns 0 unless a subclass overrides it. Clone makes a shallow copy
 * that shares the referenced objects and any subscribed ev_playSe handlers.
 */
using UnityEngine;
using System;

namespace TutorialUtility
{
	public class Tutorial
	{
		public event Action<eTutorialSound> ev_playSe;
		public Tutorial Clone
		{
			get{ return (Tutorial)this.MemberwiseClone ();}
		}

		protected TutorialUIController m_UiCtrl;
		protected TutorialInput m_input;
		protected bool m_bStart = false;
		protected float m_fTimer = 0;

		public virtual void init(TutorialUIController uiCtrl, TutorialInput input)
		{
			m_UiCtrl = uiCtrl;
			m_input = input;
		}
		public virtual void start()
		{
			m_bStart = true;
		}

		public virtual int update(float fTime, object param)
		{
			return (0);
		}

		protected void set_shadow(bool b, float fTime = 0.2f)
		{
			// The flag is inverted, so set_shadow(true) calls fadeout and set_shadow(false) calls
			// fadein.
			m_UiCtrl.fade (!b, fTime);
		}

		protected void playSe(eTutorialSound id)
		{
			ev_playSe (id);
		}
	}
}
