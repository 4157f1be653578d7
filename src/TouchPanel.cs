/*
 * Turns raw touches into gesture values for each frame: one finger gives flick speeds, and two
 * fingers give pan or pinch speeds, with only the stronger of the two kept. Every value is zeroed
 * at the top of Update, so readers see only the current frame's motion. Speeds are the pixel
 * change divided by screen size and doubled. Once a second finger touches, flicking stays off
 * until all fingers lift.
 */
using UnityEngine;

public class TouchPanel : MonoBehaviour
{
	private int			numTap;
	private float		panSpeedH;
	private float		panSpeedV;
	private float		flickSpeedH;
	private float		flickSpeedV;
	private float		pinchSpeed;
	private float		pinchDistance;
	private Vector2		touchPosition;
	/// <summary>
	/// Set again only when no finger is down, so going from two fingers to one does not produce a
	/// flick.
	/// </summary>
	private bool		canFlick;
	
	//---------- シングルトンの仕込み ----------//
	private static TouchPanel inst = null;
	
	public static TouchPanel Inst {
		get { return inst;}
	}

	void Awake()
	{
		if(inst == null)
			inst = this;
	}
	//---------- シングルトンの仕込みここまで ----------//
	
	void Update()
	{
		pinchSpeed = 0;
		panSpeedH = 0;
		panSpeedV = 0;
		flickSpeedH = 0;
		flickSpeedV = 0;
		
		numTap = Input.touchCount;
		switch(numTap)
		{
			case 0:
				canFlick = true;
				break;
				
	        case 1:
				if(canFlick)
				{
					Touch touch = Input.GetTouch(0);
			
					// On a new touch the baseline is the touch itself, so the first frame reports
					// zero delta.
					if (touch.phase == TouchPhase.Began)
						touchPosition = touch.position;
				
					Vector2 deltaPosition = touch.position - touchPosition;
				
					// Example: a 48-pixel move on a 960-pixel-wide screen gives 48 / 960 × 2 =
					// 0.1.
					flickSpeedH = deltaPosition.x / Screen.width *2;
					flickSpeedV = deltaPosition.y / Screen.height *2;
					touchPosition = touch.position;
				}
					
				break;
			
			case 2:
				canFlick = false;
				Touch touch0 = Input.GetTouch(0);
				Touch touch1 = Input.GetTouch(1);
			
				float currentDistance = (touch0.position - touch1.position).magnitude;
			
				// Re-baselines when either finger has just landed, so the pinch does not jump by
				// the full finger spread.
				if(touch0.phase == TouchPhase.Began || touch1.phase == TouchPhase.Began)
					pinchDistance = currentDistance;
			
				pinchSpeed = (currentDistance - pinchDistance) / Screen.width *2;
				pinchDistance = currentDistance;
			
				if(touch0.phase == TouchPhase.Began || touch1.phase == TouchPhase.Began)
					touchPosition = touch0.position;
			
				panSpeedH = (touch0.position.x - touchPosition.x) / Screen.width *2;
				panSpeedV = (touch0.position.y - touchPosition.y) / Screen.height *2;
			
				touchPosition = touch0.position;
				
				// Pan wins ties: if either pan axis is at least as large as the pinch, pinch is
				// zeroed, otherwise both pan axes are. With panH 0.05 and pinch 0.03, pinch
				// becomes 0.
				if((Mathf.Abs(panSpeedH) >= Mathf.Abs(pinchSpeed))
				|| (Mathf.Abs(panSpeedV) >= Mathf.Abs(pinchSpeed)))
					pinchSpeed = 0;
				else if((Mathf.Abs(pinchSpeed) > Mathf.Abs(panSpeedH))
					 && (Mathf.Abs(pinchSpeed) > Mathf.Abs(panSpeedV)))
					{
						panSpeedH = 0;
						panSpeedV = 0;
					}
				
				break;
		}
	}

	public Vector2 TouchPosition
	{ get { return touchPosition;}}
	
	public float PanSpeedHorizontal
	{ get { return panSpeedH;}}

	public float PanSpeedVertical
	{ get { return panSpeedV;}}
	
	public float FlickSpeedHorizontal
	{ get { return flickSpeedH;}}

	public float FlickSpeedVertical
	{ get { return flickSpeedV;}}
	
	public float PinchSpeed
	{ get { return pinchSpeed;}}
	
	public int TapCount
	{ get { return numTap;}}

	/// <summary>
	/// Pan speeds are not checked, so a held finger or a two-finger pan whose pinch was zeroed also
	/// counts as a tap.
	/// </summary>
	public bool isTap
	{ get { return (TapCount > 0) && (FlickSpeedHorizontal == 0) && (FlickSpeedVertical == 0) && (PinchSpeed == 0);}}
}
