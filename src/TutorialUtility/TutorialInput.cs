/*
 * Keeps one shared input reader, which createInstance creates because the constructor is private;
 * the manager polls it through the interface each frame. Each poll saves the previous touch count
 * before reading the new one. As a result, is_tap is true only on the frame touches go from zero
 * to some, and is_detach only on the frame they drop to zero.
 */
using UnityEngine;

namespace TutorialUtility
{
	public class TutorialInput : TutorialManager.ITuttorialInput
	{
		int m_nTapCount = 0;
		int m_nTmpTapCount = 0;
		Vector2 m_vTouchPosition = Vector2.zero;

		TutorialInput(){
		}
		void TutorialManager.ITuttorialInput.update()
		{
			m_nTmpTapCount = m_nTapCount;
			get_input_state_mobile ();
		}

		static public TutorialInput Inst {
			get;
			private set;
		}

		public bool is_tap
		{
			get { return m_nTapCount > m_nTmpTapCount && m_nTmpTapCount == 0; }
		}
		public bool is_detach
		{
			get { return m_nTapCount < m_nTmpTapCount && m_nTapCount == 0; }
		}
		public bool is_touch
		{
			get { return m_nTapCount > 0; }
		}
		public Vector2 touch_position
		{
			get { return m_vTouchPosition; }
		}
		public static void createInstance()
		{
			if (Inst == null) {
				Inst = new TutorialInput ();
			}
		}
		void get_input_state_pc()
		{
			m_nTapCount = Input.GetMouseButton (0) ? 1 : 0;
			Vector3 v = Input.mousePosition;
			m_vTouchPosition = new Vector2 (v.x, v.y);
		}
		void get_input_state_mobile()
		{
			m_nTapCount = Input.touchCount;
			// With no touch, the last position is kept, so touch_position still holds the last
			// touched point.
			if (m_nTapCount > 0) {
				Touch t = Input.GetTouch (0);
				m_vTouchPosition = t.position;
			}
		}
	}
}
