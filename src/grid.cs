/*
 * Builds five rows from the icon prefab, adds each row to the NGUI grid, and labels the four child
 * icons in each row.
 */
using UnityEngine;

public class grid : MonoBehaviour {

	public GameObject icon;
	
	// Use this for initialization
	void Start () {

		UIGrid grid = GetComponent<UIGrid>();

		int rows = 5;
		for(int i = 1; i <= rows;++i)
		{
			GameObject obj = Instantiate(icon, Vector3.zero, Quaternion.identity) as GameObject;
			obj.transform.parent = transform;
			// Resets the scale after parenting, which would otherwise change it under the parent's
			// scale.
			obj.transform.localScale = new Vector3(1, 1, 1);
			grid.AddChild(obj.transform);
			
			for(int j = 1; j <= 4;++j)
			{
				Debug.Log("obj.name=" + obj.name);
				Transform trans = obj.transform.FindChild("icon"+j);
				// The numbers run on across rows, e.g. row 2, icon 3 gets (2 − 1) × 4 + 3 = 7,
				// giving 1 to 20 overall.
				trans.FindChild("LevelName").GetComponent<UILabel>().text = ((i-1)*4+j).ToString();
			}
		}

	}
}
