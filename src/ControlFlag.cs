/// <summary>
/// Each member is a single bit, so several controls combine with bitwise OR into one mask.
/// </summary>
public enum ControlFlag
{
	CamRotate	= 1 << 0,
	CamScale	= 1 << 1,
	CamPan		= 1 << 2,
	DynamPickup	= 1 << 3,
	DynamCatch	= 1 << 4,
	DynamDrag	= 1 << 5,
	DynamSet	= 1 << 6,
	DynamPutin	= 1 << 7,
	ButtonExplo	= 1 << 8,
}
