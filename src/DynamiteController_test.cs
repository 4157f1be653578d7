/*
 * Tunable explosion strength and reach that the raycast test component reads when computing
 * damage.
 */
using UnityEngine;

public class DynamiteController_test : MonoBehaviour
{
	public float ExplodePower = 1000f;
	public float ExplodeRange = 10f;
}
