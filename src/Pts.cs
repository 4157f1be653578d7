/*
 * Writes the score to the label with a plus, minus or no sign, and plus wins if both flags are
 * set.
 */
using UnityEngine;

public class Pts : MonoBehaviour 
{
	public bool isPlus;
	public bool isMinus;
	
	public void SetPts(int pts)
	{
		GetComponent<UILabel>().text = ((isPlus)?"+":((isMinus)?"-":string.Empty)) + pts;
	}
}
