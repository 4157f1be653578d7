// Stand-in for the sprite-sheet effect package: HTExplosion, the multi-sheet explosion renderer.
// Only the sprite count that EffectManager scales by the effect setting; nothing is drawn.
using UnityEngine;

public class HTExplosion : MonoBehaviour {
	public int spriteCount;
}
