using UnityEngine;

/// <summary>
/// A box of the stage: its pieces (BoxPieces) sit under affect points (BoxAffectPoints), two
/// levels below this object.
/// </summary>
public class BoxParent : MonoBehaviour {
	public bool isWoodenBox;
	public bool isGlass;
	public bool isKayaku;
	public bool isFragile;

	private bool isKayakuExploded = false;

	/// <summary>
	/// Every layer except layer 2, the ignore raycast layer.
	/// </summary>
	private int RaycastMask = ~(1 << 2);

	/// <summary>
	/// Breaks every piece that the blast reaches, as raycast works it out for its test dynamite.
	/// </summary>
	public void ExplodeDynamite(DynamiteController dc){
		// Collected first, since a broken piece leaves its affect point.
		System.Collections.Generic.List<BoxPieces> pieces = new System.Collections.Generic.List<BoxPieces>();
		for(int i=0; i<transform.childCount; i++){
			Transform ap = transform.GetChild(i);
			for(int j=0; j<ap.childCount; j++){
				BoxPieces piece = ap.GetChild(j).GetComponent<BoxPieces>();
				if(piece)pieces.Add(piece);
			}
		}
		foreach(BoxPieces piece in pieces){
			float power;
			Vector3 direction;
			if(isAffected(piece.transform, dc, out direction, out power)){
				piece.DestructPiece(power, direction);
			}
		}
	}

	private bool isAffected(Transform piece, DynamiteController dc, out Vector3 direction, out float power){
		float len = Vector3.Distance(piece.position, dc.transform.position);
		power = (1f - Mathf.Clamp01(len / dc.ExplodeRange)) * dc.ExplodePower * 0.002f;
		direction = piece.position - dc.transform.position;
		if(len <= 0)return true;
		if(len > dc.ExplodeRange)return false;

		// The piece itself does not shield it.
		int layer = piece.gameObject.layer;
		piece.gameObject.layer = 2;
		RaycastHit hit;
		bool shielded = Physics.Raycast(dc.transform.position, direction, out hit, len, RaycastMask);
		piece.gameObject.layer = layer;
		return !shielded;
	}

	/// <summary>
	/// A gunpowder box lights its own charge, once.
	/// </summary>
	public void ExplodeKayaku(){
		if(isKayakuExploded)return;
		isKayakuExploded = true;
		for(int i=0; i<transform.childCount; i++){
			DynamiteController dc = transform.GetChild(i).GetComponent<DynamiteController>();
			if(dc && dc.isKayakuDynamite){
				dc.TurnedOn();
			}
		}
	}
}
