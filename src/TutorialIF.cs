/*
 * Connects the tutorial sequence to the game controls for the first stages. Each frame,
 * TutorialManager's update returns a bit mask that turns camera rotate, scale and pan, the
 * dynamite actions and the explode button on or off. Gameplay code reports events through the Set
 * properties, and tutorial steps read them through the is methods, which clear each event once
 * read. The Start methods record a baseline that the matching is check measures against.
 */
using UnityEngine;

public class TutorialIF : MonoBehaviour
{
    /// <summary>
    /// Stage indices 0, 1 and 2 get a tutorial.
    /// </summary>
    private const int MaxTutorialStage = 3;
    // インスタンス
    CameraController cameraCont;
	FocusController focusCont;
	SwitchManager switchMgr;
	GameManager gmanager;
	ManageStage mstage;
    TutorialManager tutorialMgr;
    //---------- シングルトンの仕込み ----------//
    private static TutorialIF inst = null;
    public static TutorialIF Inst
    {
        get { return inst; }
    }

    void Awake()
    {
        if (inst == null)
            inst = this;
    }
    //---------- シングルトンの仕込みここまで ----------//
	// Use this for initialization
	void Start () 
    {
        cameraCont = CameraController.Inst;
        focusCont = FocusController.Inst;
        switchMgr = SwitchManager.Inst;
        gmanager = GameManager.Inst;
        mstage = ManageStage.Inst;
        init_tutorial();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // ManageStage.Inst may not be set yet at Start, so it is fetched again until it is.
        if(mstage == null)
        {
            mstage = ManageStage.Inst;
        }
	    update_tutorial();
	}
    
    private void init_tutorial()
    {
        int num = gmanager.GetStageIndex();

        // For later stages tutorialMgr stays null, so update_tutorial does nothing.
        if (num < MaxTutorialStage)
        {
            tutorialMgr = TutorialManager.Inst;
            tutorialMgr.init();

            play_tutorial();
        }
     }

    private void play_tutorial()
    {
        int num = gmanager.GetStageIndex();
        // Relies on Tutorial01 to Tutorial03 being consecutive enum values.
        eTutorialID id = eTutorialID.Tutorial01 + num;
        if (id <= eTutorialID.Tutorial03)
        {
            tutorialMgr.play(id);
        }
        
    }

    void update_tutorial()
    {
        if (tutorialMgr != null)
        {
            if (tutorialMgr.isPlaying)
            {
                SwitchOperation(tutorialMgr.update(this));
            }
        }
    }

    public void ResetTutorial()
    {
        play_tutorial();
    }

    /// <summary>
    /// Bits 0x0001 to 0x0100 map in order to camera rotate, scale and pan, then dynamite pickup,
    /// catch, drag, set and put-in, then the explode button. Every switch is written on each call,
    /// so a mask of 0x0003 enables rotate and scale and disables all the rest.
    /// </summary>
    void SwitchOperation(int funcBit)
    {
        if ((funcBit & 0x0001) != 0) swCamRotate(true);
        else swCamRotate(false);

        if ((funcBit & 0x0002) != 0) swCamScale(true);
        else swCamScale(false);

        if ((funcBit & 0x0004) != 0) swCamPan(true);
        else swCamPan(false);

        if ((funcBit & 0x0008) != 0) swDynamPickup(true);
        else swDynamPickup(false);

        if ((funcBit & 0x0010) != 0) swDynamCatch(true);
        else swDynamCatch(false);

        if ((funcBit & 0x0020) != 0) swDynamDrag(true);
        else swDynamDrag(false);

        if ((funcBit & 0x0040) != 0) swDynamSet(true);
        else swDynamSet(false);

        if ((funcBit & 0x0080) != 0) swDynamPutin(true);
        else swDynamPutin(false);

        if ((funcBit & 0x0100) != 0) swButtonExplo(true);
        else swButtonExplo(false);
    }

    public Vector3[] GetDynamitesPos()
    {
        // The array is sized by GameManager's count, and the loop then fills it with the normal
        // dynamites that are on stage.
        int num = gmanager.getNumDynamitesOnStage(mstage.Dynamites, true);

        if(num > 0)
        {
            int pos = 0;
            Vector3[] dynamitesPos = new Vector3[num];
            // Walks the whole fixed-size array, so empty slots beyond NumDynamites are included
            // and the object test below skips them.
            foreach(DynamiteController dynamite in ManageStage.Inst.Dynamites)
            {
                //CAUTION
                //ダイナマイトが規定数を超えるとここでエラーを吐く。
                //一時的にnullcheckを追加して、エラー回避とする。
                if (dynamite as DynamiteController &&/* DynamiteControllerを持ってる */
                    dynamite.isNormalDynamite &&     /* 番号付きダイナマイト */
                    dynamite.isOnStage)             /* ステージ上にあるもの */
                {
                    dynamitesPos[pos++] = dynamite.transform.position;
                }
            }
            return dynamitesPos;

        }
        // Returns null, not an empty array, when there are none.
        return null;
    }

    //事象の観測
    public bool isPickupDynamite()
    {
        //観測フラグがアクティブならば
        if (Flag_PickupDynamite == true)
        {
            // Each event is reported once, because reading it clears the flag.
            Flag_PickupDynamite = false;
            return true;
        }
        return false;
    }
    public bool isSetDynamite(Vector3 center, float radius)
    {
        // Unity's object test is false when nothing has been set or the dynamite has been
        // destroyed.
        if (Ptr_SetDynamite as DynamiteController)
        {
            if (Vector3.Distance(Ptr_SetDynamite.transform.position, center) <= radius)
            {
                // The pointer is cleared in both branches, so each placement is judged once, and a
                // placement outside the radius is discarded.
                Ptr_SetDynamite = null;
                return true;
            }
            else
            {
                Ptr_SetDynamite = null;
            }
        }
        return false;
    }
    public bool isCatchDynamite()
    {
        //観測フラグがアクティブならば
        if (Flag_CatchDynamite == true)
        {
            Flag_CatchDynamite = false;
            return true;
        }
        return false;
    }
    public bool isExploBtn()
    {
        //観測フラグがアクティブならば
        if (Flag_ExploBtn == true)
        {
            Flag_ExploBtn = false;
            return true;
        }
        return false;
    }

    public void StartCamRotate()
    {
        cameraInitRotation = Camera.main.transform.rotation;
    }
    /// <summary>
    /// Compares the forward (z) direction before and after, so a roll about that axis does not
    /// count. Example: turning the camera 45° to the side passes a threshold of 30.
    /// </summary>
    public bool isCamRotate( float eulerAngle)
    {
        Matrix4x4 smallRotation = Matrix4x4.TRS(
                              Vector3.zero,
                              cameraInitRotation,
                              Vector3.one);
        Matrix4x4 bigRotation = Matrix4x4.TRS(
                              Vector3.zero,
                              Camera.main.transform.rotation,
                              Vector3.one);

        Vector3 normal = new Vector3(0, 0, 1);
        Vector3 smallVec = smallRotation.MultiplyPoint3x4(normal);
        Vector3 bigVec = bigRotation.MultiplyPoint3x4(normal);
        float angle = Vector3.Angle(smallVec, bigVec);

        if (Mathf.Abs(angle) >= eulerAngle)
        {
            return true;
        }
        return false;
    }
    public void StartCamScaleUp()
    {
        cameraInitDist = cameraCont.CurrentDistance;
    }
    /// <summary>
    /// Needs StartCamScaleUp first, because it divides by the stored distance. Example: a start of
    /// 20 with scale 2 passes at a distance of 10 or less.
    /// </summary>
    public bool isCamScaleUp(float scale)
    {
        if (cameraCont.CurrentDistance / cameraInitDist <= 1.0f / scale)
        {
            return true;
        }
        return false;
    }
    public void StartCamScaleDown()
    {
        cameraInitDist = cameraCont.CurrentDistance;
    }
    /// <summary>
    /// Passes when the ratio is at least 1/scale, so scale below 1 requires zooming out, e.g. 0.5
    /// from 20 needs 40 or more.
    /// </summary>
    public bool isCamScaleDown(float scale)
    {
        if (cameraCont.CurrentDistance / cameraInitDist >= 1.0f / scale)
        {
            return true;
        }
        return false;
    }
    public void StartCamPan()
    {
        focusInitPos = focusCont.transform.position;
    }
    /// <summary>
    /// Measures the straight-line shift of the focus point since StartCamPan.
    /// </summary>
    public bool isCamPan( float dist)
    {
        if (Vector3.Distance(focusInitPos, focusCont.transform.position) >= dist)
        {
            return true;
        }
        return false;
    }

    public void swCamRotate(bool isEnable){ cameraCont.RotateActive = isEnable; }
    public void swCamScale(bool isEnable) { cameraCont.ScaleActive = isEnable; }
    public void swCamPan(bool isEnable) { focusCont.PanActive = isEnable;}
    public void swDynamPickup( bool isEnable) { canDynamPickup = isEnable; }
    public void swDynamCatch( bool isEnable) { canDynamCatch = isEnable; }
    public void swDynamDrag( bool isEnable) { canDynamDrag = isEnable; }
    public void swDynamSet( bool isEnable) { canDynamSet = isEnable; }
    public void swDynamPutin( bool isEnable) { canDynamPutin = isEnable; }
    /// <summary>
    /// The explode button's lock lives in SwitchManager.
    /// </summary>
    public void swButtonExplo( bool isEnable) { switchMgr.PressActive = isEnable; }

    //観測フラグ
    bool Flag_PickupDynamite = false;
    bool Flag_CatchDynamite = false;
    bool Flag_ExploBtn = false;
    DynamiteController Ptr_SetDynamite = null;
    Quaternion cameraInitRotation;
    float cameraInitDist;
    Vector3 focusInitPos;
    //機能制限フラグ
    bool canDynamPickup = true;
    bool canDynamCatch = true;
    bool canDynamDrag = true;
    bool canDynamSet = true;
    bool canDynamPutin = true;
    //props
    public bool canPickupDynamite { get { return canDynamPickup; } }
    public bool canCatchDynamite { get { return canDynamCatch; } }
    public bool canDragDynamite { get { return canDynamDrag; } }
    public bool canSetDynamite { get { return canDynamSet; } }
    public bool canPutinDynamite { get { return canDynamPutin; } }

    /// <summary>
    /// Write-only hooks for gameplay code to report events to the tutorial.
    /// </summary>
    public bool SetFlagPickupDynamite { set { Flag_PickupDynamite = value; } }
    public DynamiteController SetPtrSetDynamite { set { Ptr_SetDynamite = value; } }
    public bool SetFlagCatchDynamite { set { Flag_CatchDynamite = value; } }
    public bool SetFlagExploBtn { set { Flag_ExploBtn = value; } }
}
