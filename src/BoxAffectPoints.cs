using UnityEngine;

/// <summary>
/// Groups the pieces of a box; an affect point whose pieces have all flown counts as destroyed.
/// </summary>
public class BoxAffectPoints : MonoBehaviour {
}
