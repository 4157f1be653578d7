/*
 * Tracks whether the current touch position lies inside a circle around this object and raises
 * ev_hover on each enter and each exit. init must run first to cache the camera, the transform and
 * the shared input. update then recomputes the radius from the scale and tests the touch point.
 * Disabling the object while it is hovering reports a final exit.
 */
using System;
using UnityEngine;

namespace TutorialUtility
{
	public class TriggerBehavior : MonoBehaviour
	{
		const float RANGE_REVISION = 2.5f;
		public GameObject _camera;
		public float _range = 1;

		public event Action<bool> ev_hover;

		bool m_bHovering = false;
		Camera m_Camera;
		Transform m_tf;
		float m_fRange;
		TutorialInput m_Input;

		public bool isHover
		{
			get { return m_bHovering; }
		}

		public void init()
		{
			m_Camera = _camera.GetComponent<Camera> ();
			m_tf = this.transform;
			m_Input = TutorialInput.Inst;
		}
		public void update()
		{
			Vector3 scale = this.transform.lossyScale;
			// The radius scales with the mean of the x and y world scale: with _range 1 and scale
			// 2 it is 1 × 2.5 × 2 = 5.
			m_fRange = _range * RANGE_REVISION * ((scale.x + scale.y)*0.5f);
			test_mouse_collision ();
		}
		void OnDisable()
		{
			if (m_bHovering) {
				SUtil.Log ("hover out");
				m_bHovering = false;
				ev_hover (m_bHovering);
			}
		}
		[ExecuteInEditMode]
		void OnDrawGizmos()
		{
			Transform tf = this.transform;
			Gizmos.color = Color.green;
			Vector3 scale = tf.lossyScale;
			float scaleAve = ((scale.x + scale.y) * 0.5f);
			float fRadius = _range * RANGE_REVISION * scaleAve;
			Gizmos.DrawWireSphere (tf.position, fRadius);
		}
		public bool test_collision(Vector3 v, bool worldPoint = false)
		{
			if (worldPoint) {
				v = m_Camera.WorldToScreenPoint (v);
			}
			// Both paths end in screen-to-world conversion, so a world point is projected to the
			// screen first; z is then flattened to this object's depth.
			v = m_Camera.ScreenToWorldPoint (v);
			v.z = m_tf.position.z;
			v -= m_tf.position;
			return v.magnitude < m_fRange;
		}
		void test_mouse_collision()
		{
			Vector3 v = m_Camera.ScreenToWorldPoint(m_Input.touch_position);
			v.z = m_tf.position.z;
			v -= m_tf.position;
			// Only a crossing of the radius flips the state, so ev_hover fires once per enter or
			// exit rather than every frame.
			if (!m_bHovering && v.magnitude < m_fRange ||
			    m_bHovering && v.magnitude > m_fRange) {
				on_hover ();
			}
		}
		void on_hover()
		{
			if (m_bHovering) {
				SUtil.Log ("hover out");
				m_bHovering = false;
			} else {
				SUtil.Log ("hover in");
				m_bHovering = true;
			}
			ev_hover (m_bHovering);
		}
	}
}
