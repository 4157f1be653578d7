/*
 * Looks up tutorials by id, looks up on-screen text by id in Japanese or English, and supplies a
 * base class that runs a tutorial as a sequence of steps. Each update calls the delegate picked by
 * m_nProc with the frame time and a control flag for it to fill in, then updates the UI. Steps
 * move forward through ad_proc and the phase helpers, wait times them, and finish resets
 * everything.
 */
using UnityEngine;

namespace TutorialUtility
{
	static class STutorialData
	{
		private static Tutorial[] datas = new Tutorial[] {
			new Tutorial01(),
			new Tutorial02(),
			new Tutorial03()
		};

		/// <summary>
		/// Returns the Clone of the table entry for ids 0 to 2; any id outside that range,
		/// including a negative one, gives null.
		/// </summary>
		public static Tutorial data ( eTutorialID id )
		{
			if ( (int)id < datas.Length && (int)id >= 0 )
			{
				return datas[(int)id].Clone ;
			}
			return null ;
		}
	}

	static class STextData
	{
		private static string[] jp = new string[] {
			"01-1:\nステージにある木箱を破壊するのだよ！",
			"01-2:\nダイナマイトをここからドラッグするのだよ！",
			"01-3:\n壊したい場所までドラッグするのだよ！",
			"01-4:\n設置場所を変えたければ、ダイナマイトをドラッグすればいいのだよ！",
			"01-5:\nスイッチを押すとダイナマイトを爆発できるのだよ！",
			"02-1:\n１本指でなぞるとカメラの回転が\nできるよ！",
			"02-1:カメラを回転させよう！",
			"02-2:\nピンチイン、ピンチアウトで画面を拡大縮小できるよ！",
			"02-2:画面を拡大させよう！",
			"02-2:画面を縮小させよう！",
			"02-3:\n２本指でなぞるとカメラの移動ができるよ！",
			"02-3:カメラを移動させよう！",
			"これでこのチュートリアルは終了だよ！",
			"Tips:\n使用するダイナマイトの数は、できるだけ\n少ない方がポイントが高くなるよ！",
			"Tips:\n破壊した木箱の残骸は、できるだけ少ない方\nがポイントが高くなるよ！"
		};
		private static string[] en = new string[] {
			"01-1:\nDestroy the wooden boxes in the stage!",
			"01-2:\nDrag the dynamite from here!",
			"01-3:\nDrag the dynamite to the place that you want to break!",
			"01-4:\nYou should drag the dynamite if you want to change the setting place!",
			"01-5:\nThe dynamite will be exploded if you press the switch!",
			"02-1:\nIf you trace your finger, the camera can turn!",
			"02-1:Let's turn the camera!",
			"02-2:\nZoom up to the focus if you pinch out \nand zoom down if you pinch in!",
			"02-2:Zoom up to the focus!",
			"02-2:Zoom down from to focus!",
			"02-3:\nPan the camera if you trace with two fingers!",
			"02-3:Move the camera!",
			"This tutorial is the end!",
			"Tips:\nOne with a little number of dynamites to use becomes high in a point!",
			"Tips:\nThe wooden box with a little wreckage which I destroyed becomes high in a point!"
		};

		/// <summary>
		/// Any LanguageID other than 1 falls back to English; id is not range-checked, so it must
		/// lie within the 15 entries.
		/// </summary>
		public static string text( eTextID id )
		{
			if ( GameManager.Inst.LanguageID == 1 )
				return jp[(int)id] ;

			return en[(int)id] ;
		}
	}

	public class DynamiterTutorial : Tutorial
	{
		protected int m_nProc ;
		protected int m_nPhase ;

		/// <summary>
		/// Each step gets the frame time, the control flag to write, and update's param cast to
		/// TutorialIF.
		/// </summary>
		protected delegate void ProcPhase ( float fTime, ref int CtrlFlag, TutorialIF tif ) ;
		protected ProcPhase[] m_Procs ;

		/// <summary>
		/// Returns 0 when not started; otherwise it returns whatever flags the current step wrote
		/// into ret.
		/// </summary>
		public override int update(float fTime, object param)
		{
			int ret = 0 ;
			if ( m_bStart )
			{
				m_Procs[m_nProc]( fTime, ref ret, (TutorialIF)param ) ;
				m_UiCtrl.update(fTime) ;
			}
			
			return ret ;
		}

		/// <summary>
		/// Sets or clears id's bits, e.g. flag 0b01 with id 0b10 becomes 0b11, and clearing 0b10
		/// from 0b11 gives 0b01.
		/// </summary>
		protected void set_control_flag( ref int flag, ControlFlag id, bool bActive = true ) 
		{ 
			if ( bActive ) flag = flag | (int)id ;
			else flag = flag & ~(int)id ; 
		}

		/// <summary>
		/// Starts the next step at phase 0; m_nProc must stay below m_Procs.Length for update to
		/// index it.
		/// </summary>
		protected void ad_proc()
		{
			m_nProc ++ ;
			m_nPhase = 0 ;
			SUtil.Log( "change proc to " + m_nProc ) ;
		}

		protected void ad_phase( bool bAdvance = true )
		{
			m_nPhase += ( bAdvance ? 1 : -1 ) ;
			SUtil.Log( "change phase to " + m_nPhase ) ;
		}

		protected void set_phase( int phase )
		{
			m_nPhase = phase ;
			SUtil.Log( "change phase to " + m_nPhase ) ;
		}

		/// <summary>
		/// Adds frame time until the total passes fWaitTime, then resets; with a 0.5 wait and 0.2
		/// frames it returns true on the third call (0.6).
		/// </summary>
		protected bool wait( float fTime, float fWaitTime )
		{
			m_fTimer += fTime ;
			if ( m_fTimer > fWaitTime )
			{
				m_fTimer = 0.0f ;
				return true ;
			}
			
			return false ;
		}

		protected void finish( ref int CtrlFlag )
		{
			m_bStart = false ;
			m_nProc = 0 ;
			m_nPhase = 0 ;
			// -1 sets every bit of the flag.
			CtrlFlag = -1 ;
		}
	}
}
