using UnityEngine;

public class SwitchManager : MonoBehaviour
{
	//This object has the most important function.
	//Attach this script to all buttons.

	private GamePlay		gplay;
    private TutorialIF      tutoIF;
	/// <summary>
	/// Cleared by TutorialIF to lock the explode button during tutorial steps.
	/// </summary>
	private bool			canPress = true;
	
	
	//---------- シングルトンの仕込み ----------//
	private static SwitchManager inst = null;
	
	public static SwitchManager Inst {
		get { return inst;}
	}

	void Awake()
	{
		if(inst == null)
			inst = this;
	}
	
	//---------- シングルトンの仕込みここまで ----------//

	void Start()
	{
		//Get the instance of the GamePlay.
		gplay = GamePlay.Inst;
        tutoIF = TutorialIF.Inst;
	}

	private void OnClick()
	{
		//It means like and activeSelf.
		if(gplay.isOnPlaying && canPress)
		{
            GameManager.Inst.PlaySE(GameManager.SE.ExpButton);

            ManageStage mstage = ManageStage.Inst;
			// Only numbered dynamites already on the stage are lit; Finishing runs once per
			// dynamite lit.
			for(int i = 0; i < mstage.NumDynamites; ++i){
				//It cause change the dynamite status to operation.
				if(!mstage.Dynamites[i].isNormalDynamite)
					continue;
				
				if(!mstage.Dynamites[i].isOnStage)
					continue;
				
				mstage.Dynamites[i].TurnedOn();
                // Tells the tutorial the explode button was used.
                tutoIF.SetFlagExploBtn = true;
                gplay.Finishing();
			}
		}
	}
	
    public bool PressActive
    {
        get { return canPress; }
        set { canPress = value;}
    }
}
