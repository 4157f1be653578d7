/*
 * Caches the TriggerBehavior found on obTrigger when init runs; trigger stays null until then.
 */
using UnityEngine;

namespace TutorialUtility
{
	public class MaskBehavior : MonoBehaviour
	{
		public GameObject obTrigger;
		TriggerBehavior m_Trigger;
		public TriggerBehavior trigger
		{
			get { return m_Trigger; }
		}
		public void init()
		{
			m_Trigger = obTrigger.GetComponent<TriggerBehavior> ();
		}
	}
}
