// Stand-in for the sprite-sheet effect package: HTSpriteSheet, the single-sheet effect renderer.
// Only the sprite count that EffectManager scales by the effect setting; nothing is drawn.
using UnityEngine;

public class HTSpriteSheet : MonoBehaviour {
	public int spriteCount;
}
