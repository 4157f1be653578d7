/*
 * Forwards OnClick calls to the ev_on_click event.
 */
using System;
using UnityEngine;

namespace TutorialUtility
{
	public class TutorialButton : MonoBehaviour
	{
		public event Action ev_on_click;
		void OnClick()
		{
			ev_on_click ();
		}
	}
}
