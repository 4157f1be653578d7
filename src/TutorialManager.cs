/*
 * Holds the single active manager, builds the shared input and UI controller in init, then plays
 * one tutorial chosen by id. Call init before play and play before update. Each update polls
 * input, advances the tutorial by the frame time and marks playback over once the tutorial returns
 * a negative value. Sound requests raised by the tutorial are played through this object's
 * AudioSource.
 */
using UnityEngine;

using TutorialUtility;

public class TutorialManager : MonoBehaviour
{
	static TutorialManager inst = null;
	static public TutorialManager Inst{
		get { return inst;}
	}

	public GameObject[] m_obFingers;
	public GameObject m_obShadow;
	public GameObject[] m_obMasks;
	public GameObject m_obMessage;
	public AudioClip[] m_Se;

	TutorialUIController m_UiCtrl;

	TutorialInput m_input;
	Tutorial m_Tutorial = null;
	bool m_bPlaying = false;

	public bool isPlaying
	{
		get { return m_bPlaying; }
	}

	void Awake()
	{
		if (inst == null) {
			inst = this;	
		}
	}
	void OnDestroy()
	{
		// Only the manager that holds the slot clears it.
		if (inst == this) {
			inst = null;
		}
	}
	public void init()
	{
		TutorialInput.createInstance ();
		m_input = TutorialInput.Inst;
		m_UiCtrl = new TutorialUIController ();
	}
	public bool play(eTutorialID id)
	{
		// A null lookup leaves isPlaying unchanged and returns false, so the caller must check the
		// result before calling update.
		m_Tutorial = STutorialData.data (id);
		if (m_Tutorial == null) {
			return false;
		}
		m_Tutorial.init (m_UiCtrl, m_input);
		m_Tutorial.ev_playSe += OnPlaySe;
		m_Tutorial.start ();
		m_bPlaying = true;
		return true;
	}
	public int update(object param)
	{
		((ITuttorialInput)m_input).update ();

		// The result is handed back to the caller as well, so the caller sees the same negative
		// value that stops playback.
		int nRt = m_Tutorial.update (UnityEngine.Time.deltaTime, param);
		if (nRt < 0) {
			m_bPlaying = false;
		}
		return nRt;
	}

	void OnPlaySe(eTutorialSound id)
	{
		// The sound id is used directly as an index into m_Se, so the clips must be assigned in
		// the same order as the eTutorialSound values.
		GetComponent<AudioSource> ().PlayOneShot (m_Se [(int)id]);
	}
	internal interface ITuttorialInput
	{
		void update();
	}
}
