/*
 * Exposes the GameObjects assigned to rsrc through the instance that awoke most recently. The
 * indexer returns null for ids outside 0 to 7. getRsrcs copies the inclusive range from min
 * through max, so ids 2 through 4 yield three objects.
 */
using UnityEngine;

namespace TutorialUtility
{
	public class TutorialResource : MonoBehaviour
	{
		private static TutorialResource inst = null;
		public static TutorialResource Instance{
			get { return inst;}
		}
		public GameObject[] rsrc;

		void Awake()
		{
			inst = this;
		}

		public GameObject this[eResourceID id]
		{
			get{
				int i = (int)id;
				if (i >= 0 && i < 8) {
					return rsrc [(int)id];
				} else {
					return null;	
				}
			}
		}
		public GameObject[] getRsrcs(eResourceID min, eResourceID max)
		{
			int imin = (int)min;
			int imax = (int)max;
			int cnt = imax - imin + 1;
			GameObject[] rt = new GameObject[cnt];
			for (int i = 0; i < cnt; i++) {
				rt [i] = rsrc [imin + i];	
			}
			return rt;
		}
	}
}
