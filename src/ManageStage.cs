/*
 * Replaces each placeholder child with a prefab looked up by the placeholder's name, records
 * spawned dynamites and box parents, and tracks a padded bounding area of the placeholder
 * positions. Awake does the spawning and the bounds, and Start then parents the spawned objects
 * under this transform before restarting the game or showing the mission briefing. Other
 * components read the counts, the arrays and isInArea through the static Inst.
 */
using UnityEngine;

public class ManageStage : MonoBehaviour
{
    private GamePlay	gplay;
    private Vector3		minPosition;
    private Vector3		maxPosition;
	private int			numDynamites;
	private int			numBoxParents;
	/// <summary>
	/// Capacities are fixed at 10 dynamites and 70 box parents; a stage holding more would index
	/// past the end in Awake.
	/// </summary>
	private DynamiteController[]	dynamites = new DynamiteController[10];
	private BoxParent[]				boxParents = new BoxParent[70];
	
	public int bronze	= 350;
	public int silver	= 370;
	public int gold		= 410;
	public int platinum	= 450;
	public int diamond	= 500;
	
	private static ManageStage inst = null;
	public static ManageStage Inst {
		get { return inst;}
	}

	void Awake()
	{
        // The first instance to wake keeps the slot, and later ones do not replace it.
        if (inst == null)
        {
            inst = this;
        }
        Debug.Log("ManageStage");
		
		//---------- 共通部分 ----------//
        GameManager gmanager = GameManager.Inst;

        gplay = GamePlay.Inst;

		// Min starts far out so the first position lowers it, while max starts at the origin, so
		// each max component never drops below 0.
		minPosition = new Vector3(99999.0f,0,99999.0f);
		maxPosition = new Vector3(0,0,0);
		
		for(int i=0;i<transform.childCount;++i)
		{
			//When "ManageStage" is, adding GameObject does.
			GameObject obj_org = transform.GetChild(i).gameObject;
			// Placeholders with no prefab entry are still destroyed but do not widen the bounds.
			GameObject stage = gmanager.GetStagePrefabDB(obj_org.name) as GameObject;
			if(stage)
			{
				GameObject obj = Instantiate(stage,obj_org.transform.position,obj_org.transform.rotation) as GameObject;
				
				// Each prefab takes the next slot of its own kind only.
				DynamiteController dc = obj.GetComponent<DynamiteController>();
				BoxParent bp = obj.GetComponent<BoxParent>();
				// A prefab carrying both components is counted only as a dynamite.
				if(dc)
					dynamites[numDynamites++] = dc;
				else if(bp)
					boxParents[numBoxParents++] = bp;
				
				
				setMinMax(obj_org.transform.position);
			}
			
			// Destroy is deferred to the end of the frame, so childCount and the child indices
			// stay valid for the rest of this loop.
			DestroyObject(obj_org);
		}
		
		//min-max range
		minPosition -= new Vector3(1,0,1);
		// Pads x and z by one unit on each side, but y only upward, so the floor of the area is
		// unchanged.
		maxPosition += new Vector3(1,1,1);
	}
	
	void Start()
	{
        for (int i = 0; i < numDynamites; ++i)
		{
			// Instances were created at the scene root, and this makes them children of the stage.
			dynamites[i].transform.parent = transform;
		}
      	for (int i = 0; i < numBoxParents; ++i)
		{
			boxParents[i].transform.parent = transform;
		}
		//---------- 通常のゲームの時は下記、チュートリアルはXMLの方 ----------//
		if(gplay)
	        gplay.RestartGame();
		else
			SelectMissionManager.Inst.BriefingInfo();
	}
	
	
	/// <summary>
	/// After the per-axis update, min x and z are both set to the smaller of the two and max x and
	/// z to the larger, so the xz area is square. For example, (2,0,5) then (8,0,3) gives min
	/// (2,0,2) and max (8,0,8), which padding turns into (1,0,1) to (9,1,9).
	/// </summary>
	private void setMinMax(Vector3 position)
	{
		// prepare a position of min
		if(position.x < minPosition.x)		minPosition.x = position.x;
		if(position.y < minPosition.y)		minPosition.y = position.y;
		if(position.z < minPosition.z)		minPosition.z = position.z;
		
		// prepare a position of max
		if(position.x > maxPosition.x)		maxPosition.x = position.x;
		if(position.y > maxPosition.y)		maxPosition.y = position.y;
		if(position.z > maxPosition.z)		maxPosition.z = position.z;
			
		if(minPosition.x > minPosition.z)		minPosition.x = minPosition.z;
		else									minPosition.z = minPosition.x;
		
		if(maxPosition.x < maxPosition.z)		maxPosition.x = maxPosition.z;
		else									maxPosition.z = maxPosition.x;
	}
	
	public bool isInArea(Vector3 position)
	{
		// All six bounds are inclusive.
		return (position.x >= minPosition.x && position.y >= minPosition.y && position.z >= minPosition.z
			 && position.x <= maxPosition.x && position.y <= maxPosition.y && position.z <= maxPosition.z);
	}
	
	public int NumDynamites
	{ get{ return numDynamites;}}

	public int NumBoxParents
	{ get{ return numBoxParents;}}
	
	/// <summary>
	/// Returns the live array, in which only the first NumDynamites entries are filled and the rest
	/// are null.
	/// </summary>
	public DynamiteController[] Dynamites
	{ get{ return dynamites;}}

	public BoxParent[] BoxParents
	{ get{ return boxParents;}}
}
