/*
 * Wraps the tutorial's on-screen pieces (message, popup, arrow, shadow overlay and mask), each
 * built around a root GameObject whose components and named children are cached in its
 * constructor, which then deactivates the root so nothing shows until a show, focus, slide, fade
 * or set_active call. Message and popup grow from zero scale to full and shrink back with a 0.2
 * second scale tween that ignores time scale, and the popup hides itself when its button is
 * clicked. The arrow is positioned and rotated, its position tween is configured, and start then
 * plays it while end stops and hides it. Shadow and mask depend on the caller invoking update
 * every frame: the shadow steps its alpha by elapsed time, and the mask polls its trigger so hover
 * changes are delivered.
 */
using UnityEngine;

namespace TutorialUtility
{
	/// <summary>
	/// 메세지 
	/// </summary>
	public class MessageController
	{
		GameObject m_obWindow;
		GameObject m_obLabel;
		GameObject m_obMessage;
		
		UILabel m_Label;
		UISprite m_Window;
		
		TweenScale m_Scaler;

		bool m_bShow;

		/// <summary>
		/// 메세지 생성자
		/// </summary>
		/// <param name="message">루트노드</param>
		public MessageController(GameObject message)
		{
			m_obMessage = message;
			// The root must have children named window and label; if one is missing, FindChild
			// returns null and reading gameObject throws.
			m_obWindow = m_obMessage.transform.FindChild("window").gameObject;
			m_obLabel = m_obMessage.transform.FindChild("label").gameObject;

			m_Label = m_obLabel.GetComponent<UILabel>();
			m_Window = m_obWindow.GetComponent<UISprite>();
			m_Scaler = message.GetComponent<TweenScale>();

			// Starts hidden; show_message activates it again.
			m_obMessage.SetActive(false);
		}

		/// <summary>
		/// 메세지 보여주기
		/// </summary>
		/// <param name="text">텍스트</param>
		public void show_message(string text)
		{
			// The text is set before activation, and every call restarts the grow tween from zero,
			// so calling it while already shown pops the message in anew.
			m_Label.text = text;
			m_obMessage.SetActive(true);
			
			m_bShow = true;

			float duration = 0.2f;
			float delay = 0.0f;
			int group = 0;

			m_Scaler.enabled = true;
			m_Scaler.from = Vector3.zero;
			m_Scaler.to = Vector3.one;
			m_Scaler.duration = duration;
			m_Scaler.style = UITweener.Style.Once;
			m_Scaler.delay = delay;
			m_Scaler.tweenGroup = group;
			m_Scaler.ignoreTimeScale = true; // 타임스케일 영향 없이

			// ResetToBeginning snaps the scale back to from before PlayForward, so each call
			// replays the full 0.2 second grow even if an earlier tween was mid-way.
			m_Scaler.ResetToBeginning();
			m_Scaler.PlayForward();
		}

		/// <summary>
		/// 메세지 가리기
		/// </summary>
		public void hide_message()
		{
			m_bShow = false;

			float duration = 0.2f;
			float delay = 0.0f;
			int group = 0;
			
			m_Scaler.enabled = true;
			// Shrinks to zero over 0.2 seconds but leaves the object active; the next show_message
			// resets the scale from zero.
			m_Scaler.from = Vector3.one;
			m_Scaler.to = Vector3.zero;
			m_Scaler.duration = duration;
			m_Scaler.style = UITweener.Style.Once;
			m_Scaler.delay = delay;
			m_Scaler.tweenGroup = group;
			m_Scaler.ignoreTimeScale = true;

			m_Scaler.ResetToBeginning();
			m_Scaler.PlayForward();
		}
	}

	/// <summary>
	/// 팝업 컨트롤러
	/// </summary>
	public class PopupController
	{
		GameObject m_obWindow;
		GameObject m_obLabel;
		GameObject m_obButton;
		GameObject m_obPopup;

		UILabel m_Label;
		UISprite m_Window;
		TutorialButton m_Button;

		TweenScale m_Scaler;

		bool m_bShow;

		public bool isShow { get { return m_bShow; } }

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="popup">root</param>
		public PopupController(GameObject popup)
		{
			m_obPopup = popup;
			// Besides window and label, the root needs a child named button that carries a
			// TutorialButton component.
			m_obWindow = m_obPopup.transform.FindChild("window").gameObject;
			m_obLabel = m_obPopup.transform.FindChild("label").gameObject;
			m_obButton = m_obPopup.transform.FindChild("button").gameObject;

			m_Label = m_obLabel.GetComponent<UILabel>();
			m_Window = m_obWindow.GetComponent<UISprite>();
			m_Button = m_obButton.GetComponent<TutorialButton>();
			// The button click is the only route to hide_message, since that method is private.
			m_Button.ev_on_click += OnButtonClick;

			m_Scaler = popup.GetComponent<TweenScale>();

			m_obPopup.SetActive(false);
		}

		/// <summary>
		/// 팝업 보여주기
		/// </summary>
		/// <param name="text">텍스트</param>
		public void show_message(string text, Vector2 pos)
		{
			// pos sets x and y in the parent's local space; z keeps the popup's current depth.
			m_obPopup.transform.localPosition = new Vector3(pos.x, pos.y, m_obPopup.transform.localPosition.z);
			m_Label.text = text;
			m_obPopup.SetActive(true);

			// isShow turns true at once, before the grow tween ends, and turns false as soon as a
			// click starts the shrink.
			m_bShow = true;

			float duration = 0.2f;
			float delay = 0.0f;
			int group = 0;

			m_Scaler.enabled = true;
			m_Scaler.from = Vector3.zero;
			m_Scaler.to = Vector3.one;
			m_Scaler.duration = duration;
			m_Scaler.style = UITweener.Style.Once;
			m_Scaler.delay = delay;
			m_Scaler.tweenGroup = group;
			m_Scaler.ignoreTimeScale = true;

			m_Scaler.ResetToBeginning();
			m_Scaler.PlayForward();
		}

		void hide_message()
		{
			m_bShow = false;

			float duration = 0.2f;
			float delay = 0.0f;
			int group = 0;

			m_Scaler.enabled = true;
			m_Scaler.from = Vector3.one;
			m_Scaler.to = Vector3.zero;
			m_Scaler.duration = duration;
			m_Scaler.style = UITweener.Style.Once;
			m_Scaler.delay = delay;
			m_Scaler.tweenGroup = group;
			m_Scaler.ignoreTimeScale = true;

			m_Scaler.ResetToBeginning();
			m_Scaler.PlayForward();
		}

		void OnButtonClick()
		{
			hide_message();
		}
	}

	/// <summary>
	/// 화살표 컨트롤러
	/// </summary>
	public class ArrowController
	{
		GameObject m_obArrow;
		Transform m_tfArrow;
		TweenPosition m_PosTween;

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="obArrow">root</param>
		public ArrowController(GameObject obArrow)
		{
			m_obArrow = obArrow;
			m_tfArrow = obArrow.transform;
			m_PosTween = obArrow.GetComponent<TweenPosition>();
			// Stays hidden until focus or slide activates it.
			m_obArrow.SetActive(false);
		}

		/// <summary>
		/// 이동
		/// </summary>
		public Vector3 position
		{
			get
			{
				return m_tfArrow.localPosition;
			}
			set
			{
				m_tfArrow.localPosition = value;
			}
		}

		/// <summary>
		/// 크기
		/// </summary>
		public Vector3 scale
		{
			get
			{
				return m_tfArrow.localScale;
			}
			set
			{
				m_tfArrow.localScale = value;
			}
		}

		/// <summary>
		/// 각도
		/// </summary>
		public Vector3 angle
		{
			get
			{
				return m_tfArrow.localEulerAngles;
			}
			set
			{
				m_tfArrow.localEulerAngles = value;
			}
		}

		/// <summary>
		/// 대상에게 포커스
		/// </summary>
		/// <param name="tfTarget">대상</param>
		/// <param name="fAngle">각도(270~90)</param>
		/// <param name="fDir">거리</param>
		public void focus(Transform tfTarget, float fAngle, float fDir)
		{
			m_obArrow.SetActive(true);

			Vector3 vPos = tfTarget.localPosition;

			//┼──> 회전축.
			m_tfArrow.localEulerAngles = new Vector3(0f, 0f, fAngle + 180f);
			// The offset direction is fAngle+90 degrees in radians, while the sprite is rotated
			// fAngle+180 about z; for example fAngle 0 gives direction (0,1), so the arrow sits
			// fDir above the target with a 180 degree rotation.
			float fSin = Mathf.Sin((float)(Mathf.PI / 180f) * (fAngle + 90));
			float fCos = Mathf.Cos((float)(Mathf.PI / 180f) * (fAngle + 90));

			float z = m_tfArrow.localPosition.z;
			// The offset is added to the target's localPosition, so it lands correctly only when
			// arrow and target share a parent space; z keeps the arrow's own depth.
			Vector3 vDestPos = new Vector3(vPos.x + fCos * fDir, vPos.y + fSin * fDir, z);
			m_tfArrow.localPosition = vDestPos;

			// 슬라이딩
			float fSlidePower = 100f;
			float fDuration = 0.2f;
			float fDelay = 0f;
			int group = 0;

			// focus configures and enables the tween but neither resets nor plays it; start does
			// that.
			m_PosTween.enabled = true;
			m_PosTween.from = vDestPos;
			// The ping-pong swings from the resting point 100 units back along the direction
			// toward the target; with fAngle 0 and fDir 200 it moves between target y+200 and
			// y+100.
			m_PosTween.to = new Vector3(vDestPos.x - fCos * fSlidePower,
										vDestPos.y - fSin * fSlidePower, z);
			m_PosTween.duration = fDuration;
			m_PosTween.style = UITweener.Style.PingPong;
			m_PosTween.delay = fDelay;
			m_PosTween.tweenGroup = group;
			m_PosTween.ignoreTimeScale = true; // 타임스케일 영향 없이
		}

		/// <summary>
		/// 슬라이드
		/// </summary>
		/// <param name="vStart">시작</param>
		/// <param name="vEnd">끝</param>
		/// <param name="fTime">이동시간</param>
		public void slide(Vector3 vStart, Vector3 vEnd, float fTime, float fArrowAngle = 45f)
		{
			// Defaults to Loop style, group 0 and an arrow angle of 45 degrees.
			slide(vStart, vEnd, fTime, UITweener.Style.Loop, 0, fArrowAngle);
		}

		/// <summary>
		/// 슬라이드
		/// </summary>
		/// <param name="vStart">시작</param>
		/// <param name="vEnd">끝</param>
		/// <param name="fTime">이동시간</param>
		public void slide(Vector3 vStart, Vector3 vEnd, float fTime, UITweener.Style style, float fArrowAngle)
		{
			slide(vStart, vEnd, fTime, style, 0, fArrowAngle);
		}

		/// <summary>
		/// 슬라이드
		/// </summary>
		/// <param name="vStart">시작</param>
		/// <param name="vEnd">끝</param>
		/// <param name="fTime">이동시간</param>
		public void slide(Vector3 vStart, Vector3 vEnd, float fTime, UITweener.Style style, int group, float fArrowAngle)
		{
			m_obArrow.SetActive(true);

			// Only x and y of the inputs are used; both ends take the arrow's current z so its
			// depth stays fixed.
			vStart = new Vector3(vStart.x, vStart.y, m_tfArrow.localPosition.z);
			vEnd = new Vector3(vEnd.x, vEnd.y, m_tfArrow.localPosition.z);
			// Unlike focus, the angle is applied as given with no 180 offset, and the tween is not
			// enabled here; call start to run it.
			m_tfArrow.localEulerAngles = new Vector3(0f, 0f, fArrowAngle);
			m_tfArrow.localPosition = vStart;

			float fDelay = 0f;

			m_PosTween.from = vStart;
			m_PosTween.to = vEnd;
			m_PosTween.duration = fTime;
			m_PosTween.style = style;
			m_PosTween.delay = fDelay;
			m_PosTween.tweenGroup = group;
			m_PosTween.ignoreTimeScale = false; // 타임스케일 영향 받음
		}

		public void start()
		{
			// Call after focus or slide: enables the tween, then resets it and plays it forward
			// from from toward to.
			m_PosTween.enabled = true;
			m_PosTween.Toggle();
			m_PosTween.ResetToBeginning();
			m_PosTween.PlayForward();
		}

		public void end()
		{
			// Resets before disabling so the next start begins at the start point, then hides the
			// arrow.
			m_PosTween.ResetToBeginning();
			m_PosTween.enabled = false;
			m_obArrow.SetActive(false);
		}
	}

	/// <summary>
	/// 쉐도우 제어
	/// </summary>
	public class ShadowController
	{
		/// <summary>
		/// Peak shadow alpha on a 0 to 255 scale; 145 becomes about 0.57 sprite alpha.
		/// </summary>
		const int m_nAlphaMax = 145;

		GameObject m_obShadow;
		UISprite m_Sprite;

		/// <summary>
		/// m_fTimer accumulates the time passed to update; m_fCurFadeTime is the fade length it is
		/// divided by.
		/// </summary>
		float m_fTimer;
		float m_fCurFadeTime;

		enum eType {
			none,
			fadein,
			fadeout
		}

		/// <summary>
		/// none means idle; is_finished_fade and update's return value both read it.
		/// </summary>
		eType m_eCurType;

		public bool is_finished_fade { get { return m_eCurType == eType.none; } }

		public ShadowController(GameObject obShadow)
		{
			m_obShadow = obShadow;
			m_Sprite = obShadow.GetComponent<UISprite>();
			m_obShadow.SetActive(false);
		}

		public void fadein(float fTime)
		{
			// Starts the shadow at alpha 145/255; update lowers it to zero and then deactivates
			// the object.
			m_obShadow.SetActive(true);

			m_fCurFadeTime = fTime;
			m_Sprite.alpha = (float)m_nAlphaMax / 255f;
			m_fTimer = 0f;
			m_eCurType = eType.fadein;
		}

		public void fadeout(float fTime)
		{
			// Starts from alpha 0; update raises it to 145/255, and the object stays active once
			// the fade ends.
			m_obShadow.SetActive(true);

			m_fCurFadeTime = fTime;
			m_Sprite.alpha = 0;
			m_fTimer = 0f;
			m_eCurType = eType.fadeout;
		}

		// 끝나면 true
		public bool update(float fTime)
		{
			// Must be called each frame with elapsed seconds; while idle it changes nothing and
			// returns true.
			if (m_eCurType != eType.none) {

				m_fTimer += fTime;

				int nAlpha = 0;

				switch (m_eCurType) {
					case eType.fadein:
						// Alpha falls linearly and the int cast truncates toward zero; with fTime
						// 1 and 0.5 seconds elapsed it is (int)72.5, which is 72.
						nAlpha = (int)((1f - (float)(m_fTimer / m_fCurFadeTime)) * (float)m_nAlphaMax);
						
						// Because truncation turns values between -1 and 0 into 0, this branch is
						// reached only once elapsed time reaches fTime*146/145, about 1.0069
						// seconds for a 1 second fade.
						if (nAlpha < 0) {
							nAlpha = 0;
							m_eCurType = eType.none;
							m_obShadow.SetActive(false);
						}

						break;

					case eType.fadeout:
						nAlpha = (int)(((float)m_fTimer / (float)m_fCurFadeTime) * (float)m_nAlphaMax);

						// At exactly fTime the alpha is 145, which is not greater, so the fade
						// ends on a later frame once elapsed time reaches fTime*146/145, and the
						// value is clamped to 145.
						if (nAlpha > m_nAlphaMax) {
							nAlpha = m_nAlphaMax;
							m_eCurType = eType.none;
						}

						break;

					default:
						SUtil.Assert(false, "Error!!");
						break;
				}

				// The sprite alpha is written on every active frame, including the final clamped
				// value.
				m_Sprite.alpha = (float)nAlpha / 255f;
			}

			return (m_eCurType == eType.none);
		}
	}

	// 마스크 제어
	public class MaskController
	{
		// 프리팹
		GameObject m_ob;
		Transform m_tf;
		TriggerBehavior m_Trigger;

		/// <summary>
		/// Set only by the trigger's hover event, so it holds the last enter or leave the trigger
		/// reported.
		/// </summary>
		bool m_bHovering;

		public bool isHovering { get { return m_bHovering; } }

		public Transform transform { get { return m_tf; } }

		/// <summary>
		/// Leaves every field unset; position, scale, update and the other members need the
		/// GameObject constructor.
		/// </summary>
		public MaskController() { }

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="obMask">root</param>
		public MaskController(GameObject obMask)
		{
			m_ob = obMask;
			m_tf = obMask.transform;
			// The root must carry a MaskBehavior; its init runs before its trigger is read, and
			// the trigger is initialised before on_hover is subscribed.
			MaskBehavior maskColli = obMask.GetComponent<MaskBehavior>();
			maskColli.init();
			m_Trigger = maskColli.trigger;
			m_Trigger.init();
			m_Trigger.ev_hover += on_hover;

			// Stays hidden until set_active(true).
			m_ob.SetActive(false);
		}

		// 위치
		public Vector2 position {
			get {
				// Returns x and y only; the setter keeps the current z so depth is unaffected.
				return (Vector2)m_tf.localPosition;
			}
			set {
				m_tf.localPosition = new Vector3(value.x, value.y, m_tf.localPosition.z);
			}
		}

		// 크기
		public float scale {
			get {
				return m_tf.localScale.x;
			}
			set {
				// Writes the same value to x and y while keeping z, and the getter reports x
				// alone.
				m_tf.localScale = new Vector3(value, value, m_tf.localScale.z);
			}
		}

		public void update(float fTime)
		{
			// Drives the trigger's own update each frame without passing the elapsed time on;
			// hover changes arrive through on_hover.
			m_Trigger.update();
		}

		/// <summary>
		/// 활성화
		/// </summary>
		/// <param name="b">활성화여부</param>
		public void set_active(bool b)
		{
			m_ob.SetActive(b);
		}

		/// <summary>
		/// 충돌 테스트
		/// </summary>
		/// <param name="v">좌표</param>
		/// <returns>충돌여부</returns>
		public bool test_collision(Vector3 v)
		{
			return m_Trigger.test_collision(v, false);
		}

		/// <summary>
		/// 충돌 함수
		/// </summary>
		/// <param name="isOver">충돌여부</param>
		void on_hover(bool isOver)
		{
			// 마우스나 손가락이 올라가거나 내려갈 때 호출 된다
			m_bHovering = isOver;
		}
	}
}
