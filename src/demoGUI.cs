/*
 * Each GUI pass draws one button per explosion, half on the left edge and half on the right, and a
 * press spawns that explosion at (0,2,0) with no rotation.
 */
using UnityEngine;

public class demoGUI : MonoBehaviour
{
	public GameObject[] explosions;
	private void OnGUI()
	{
		for (int i = 0; i < explosions.Length / 2; i++)
		{
			GUI.color = new Color(1, 0.75f, 0.5f);
			if (GUI.Button(new Rect(10, (10 + i*30), 100, 20), explosions[i].name))
			{
				//Spawn an explosion when user pushes a button at the coordinates in space (0,2,0)
				GameObject.Instantiate(explosions[i], new Vector3(0, 2, 0), Quaternion.identity);
			}
		}
		int count = 0;
		// With 5 explosions, 5/2 is 2, so indices 0 and 1 go in the left column and 2 to 4 go in
		// the right, where count restarts rows at the top.
		for (int i = explosions.Length / 2; i < explosions.Length; i++)
		{
			GUI.color = new Color(1, 0.75f, 0.5f);
			if (GUI.Button(new Rect(Screen.width - 120, (10 + count*30), 100, 20), explosions[i].name))
			{
				GameObject.Instantiate(explosions[i], new Vector3(0, 2, 0), Quaternion.identity);
			}
			count++;
		}
	}
}
