/*
 * Wraps the tutorial's on-screen guides: finger arrows, a shadow, target masks, a message and a
 * popup. All of them are built in the constructor from TutorialResource objects, so that instance
 * must already exist. Tutorials call the helpers to show a drag hint, a slide, a focus or a pinch;
 * each helper ends the chosen finger's animation, configures it and starts it again. update
 * advances the shadow and the masks by the frame time, and end_animation stops every finger and
 * hides every mask.
 */
using UnityEngine;

namespace TutorialUtility
{
	public class TutorialUIController
	{
		private ArrowController[] m_ArrowCtrls;
		private ShadowController m_ShadowCtrl;
		private MaskController[] m_MaskCtrls;
		private MessageController m_MsgCtrl;
		private PopupController m_PopupCtrl;

		public TutorialUIController()
		{
			TutorialResource rsrc = TutorialResource.Instance;
			// Fingers come from the inclusive range Finger_R to Finger_2; finger_r, finger_l and
			// finger_2 read indexes 0, 1 and 2 of that array.
			GameObject[] obFingers = rsrc.getRsrcs (eResourceID.Finger_R, eResourceID.Finger_2);
			GameObject[] obMasks = rsrc.getRsrcs(eResourceID.Mask_00, eResourceID.Mask_01);
			GameObject obShadow = rsrc [eResourceID.Shadow];
			GameObject obMsg = rsrc [eResourceID.Message];
			GameObject obPopup = rsrc [eResourceID.Popup];

			obShadow.SetActive (true);
			obMsg.SetActive (true);
			obPopup.SetActive (true);

			m_ShadowCtrl = new ShadowController(obShadow);
			m_MsgCtrl = new MessageController (obMsg);
			m_PopupCtrl = new PopupController (obPopup);

			int cntMasks = obMasks.Length;
			m_MaskCtrls = new MaskController[cntMasks];
			for (int i = 0; i < cntMasks; i++) {
				obMasks [i].SetActive (true);
				m_MaskCtrls [i] = new MaskController (obMasks [i]);
			}
			int cntFingers = obFingers.Length;
			m_ArrowCtrls = new ArrowController[cntFingers];
			for (int i = 0; i < cntFingers; i++) {
				obFingers [i].SetActive (true);
				m_ArrowCtrls [i] = new ArrowController (obFingers [i]);
			}
		}
		public ArrowController finger_r{
			get{ return m_ArrowCtrls [0];}
		}
		public ArrowController finger_l{
			get{ return m_ArrowCtrls [1];}
		}
		public ArrowController finger_2{
			get{ return m_ArrowCtrls [2];}
		}
		public ShadowController shadow{
			get{ return m_ShadowCtrl;}
		}
		public MaskController[] mask{
			get{ return m_MaskCtrls;}
		}
		public MessageController message{
			get{ return m_MsgCtrl;}
		}
		public PopupController popup{
			get{ return m_PopupCtrl;}
		}
		public void fade(bool bIn, float fTime = 0.2f)
		{
			if (bIn) {
				m_ShadowCtrl.fadein (fTime);
			} else {
				m_ShadowCtrl.fadeout (fTime);
			}
		}

		public void drag_and_dorp(Vector2 vStart, Vector2 vEnd, float fTime)
		{
			// The shorter overloads fill in mask scales of 0.6, an arrow angle of 45 and a single
			// finger.
			drag_and_dorp (vStart, vEnd, fTime, 0.6f, 0.6f, 45);
		}
		public void drag_and_dorp(Vector2 vStart, Vector2 vEnd, float fTime, float fMaskScale0, float fMaskScale1)
		{
			drag_and_dorp (vStart, vEnd, fTime, fMaskScale0, fMaskScale1, 45);
		}
		public void drag_and_dorp(Vector2 vStart, Vector2 vEnd, float fTime, float fMaskScale0, float fMaskScale1, float fArrowAngle)
		{
			drag_and_dorp (vStart, vEnd, fTime, fMaskScale0, fMaskScale1, fArrowAngle, false);
		}
		public void drag_and_dorp(Vector2 vStart, Vector2 vEnd, float fTime, float fMaskScale0, float fMaskScale1, float fArrowAngle, bool bTwoFinger)
		{
			// Mask 0 marks the start and mask 1 the end; both are re-enabled even if an earlier
			// step hid them.
			m_MaskCtrls [0].set_active (true);
			m_MaskCtrls [0].position = vStart;
			m_MaskCtrls [0].scale = fMaskScale0;
			m_MaskCtrls [1].set_active (true);
			m_MaskCtrls [1].position = vEnd;
			m_MaskCtrls [1].scale = fMaskScale1;

			// The finger is drawn 70 units right of and below each point, so a start of (0, -500)
			// puts it at (70, -570).
			float offset = 70.0f;
			vStart = new Vector2 (vStart.x + offset, vStart.y - offset);
			vEnd = new Vector2 (vEnd.x + offset, vEnd.y - offset);
			// bTwoFinger selects finger_2 (index 2); otherwise finger_r (index 0) moves.
			int nIndexFinger = bTwoFinger ? 2 : 0;
			m_ArrowCtrls [nIndexFinger].end ();
			m_ArrowCtrls [nIndexFinger].slide (vStart, vEnd, fTime, fArrowAngle);
			m_ArrowCtrls [nIndexFinger].start ();
		}
		public void slide(Vector2 vStart, Vector2 vEnd, float fTime, float fArrowAngle)
		{
			// The short form loops instead of ping-ponging and always uses finger_r.
			slide (vStart, vEnd, fTime, fArrowAngle, UITweener.Style.Loop, false);
		}
		public void slide(Vector2 vStart, Vector2 vEnd, float fTime, float fArrowAngle, UITweener.Style style, bool bTwoFinger)
		{
			float offset = 70.0f;
			vStart = new Vector2 (vStart.x + offset, vStart.y - offset);
			vEnd = new Vector2 (vEnd.x + offset, vEnd.y - offset);
			int nIndexFinger = bTwoFinger ? 2 : 0;
			m_ArrowCtrls [nIndexFinger].end ();
			m_ArrowCtrls [nIndexFinger].slide (vStart, vEnd, fTime, style, fArrowAngle);
			m_ArrowCtrls [nIndexFinger].start ();
		}

		public void focus(float x, float y)
		{
			// The defaults are a mask scale of 0.6 and an arrow angle of 315.
			focus (x, y, 0.6f, 315);
		}
		public void focus(float x, float y, float fMaskScale)
		{
			focus (x, y, fMaskScale, 315);
		}
		public void focus(float x, float y, float fMaskScale, float fArrowAngle)
		{
			// Only mask 0 is shown for a focus; mask 1 is hidden in case a drag hint left it on.
			m_MaskCtrls [1].set_active (false);
			m_MaskCtrls [0].set_active (true);
			m_MaskCtrls [0].position = new Vector2(x, y);
			m_MaskCtrls [0].scale = fMaskScale;
			m_ArrowCtrls [0].end ();
			// The arrow is aimed at mask 0's transform rather than at fixed coordinates.
			m_ArrowCtrls [0].focus (m_MaskCtrls[0].transform, fArrowAngle, 250);
			m_ArrowCtrls [0].start ();
		}
		public void pinch(Vector2 vPos, float fTime)
		{
			// For vPos (0, 0), finger_r ping-pongs from 100 to 290 and finger_l from -100 to -290,
			// at angles 45 and 315.
			float fArrowLength = 190.0f;
			float fx = 100;
			float fposx0 = vPos.x + fx;
			float fposx1 = vPos.x - fx;
			m_ArrowCtrls [0].end ();
			m_ArrowCtrls [1].end ();
			m_ArrowCtrls [0].slide (new Vector3 (fposx0, vPos.y), new Vector3 (fposx0 + fArrowLength, vPos.y), fTime, UITweener.Style.PingPong, 45);
			m_ArrowCtrls [1].slide (new Vector3 (fposx1, vPos.y), new Vector3 (fposx1 - fArrowLength, vPos.y), fTime, UITweener.Style.PingPong, 315);
			m_ArrowCtrls [0].start ();
			m_ArrowCtrls [1].start ();
		}

		/// <summary>
		/// Only the shadow and each mask take the frame time here; the fingers, message and popup
		/// are not advanced.
		/// </summary>
		public void update(float fTime)
		{
			m_ShadowCtrl.update (fTime);
			for (int i = 0; i < m_MaskCtrls.Length; i++) {
				m_MaskCtrls [i].update (fTime);	
			}
		}
		/// <summary>
		/// This hides the masks as well as stopping the fingers, so a later hint has to re-enable
		/// the masks it needs, as drag_and_dorp and focus do.
		/// </summary>
		public void end_animation()
		{
			for (int i = 0; i < m_ArrowCtrls.Length; i++) {
				m_ArrowCtrls [i].end ();	
			}
			for (int i = 0; i < m_MaskCtrls.Length; i++) {
				m_MaskCtrls [i].set_active (false);	
			}
		}

		public bool test_mask_collision(int index, Vector3 v)
		{
			return m_MaskCtrls [index].test_collision (v);
		}

		public void show_message(string text)
		{
			m_MsgCtrl.show_message (text);
		}
		public void hide_message()
		{
			m_MsgCtrl.hide_message ();
		}
		public void show_popup(string text)
		{
			// The default popup position is (0, 200); the float overload places it at (0, y).
			m_PopupCtrl.show_message(text, new Vector2(0, 200));
		}
		public void show_popup(string text, float y)
		{
			m_PopupCtrl.show_message(text, new Vector2(0, y));
		}
		public void show_popup(string text, Vector2 pos)
		{
			m_PopupCtrl.show_message (text, pos);
		}
		public bool is_hover_on_mask(int index)
		{
			// Hover comes from the mask's own tracking, not from a point test like
			// test_mask_collision.
			return m_MaskCtrls [index].isHovering;
		}
	}
}
