/*
 * Tracks up to TOUCH_MAX touches in a fixed pool of TouchState slots and exposes them through
 * static getters. Each frame, Update clears the update flag on every mapped slot, then passes
 * every Unity touch to UpdateTouch, which routes it by finger ID through sTouchStateMap or claims
 * the first free slot. It then calls FinishUpdate on each mapped slot and drops those that have
 * finished. Movement and phase come from each slot's own history, except that Unity's Ended is
 * passed through. Initialize must run before any getter, since both collections start null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 入力制御クラス.
/// </summary>
public class EL_InputManager : EL_Singleton<EL_InputManager>
{
	/// <summary>
	/// タッチの最大数.
	/// </summary>
	public const int TOUCH_MAX = 16;

	/// <summary>
	/// タッチ.
	/// </summary>
	public struct Touch
	{
		/// <summary>
		/// 指のID.
		/// </summary>
		public int FingerID;
		/// <summary>
		/// スワイプ状態.
		/// </summary>
		public TouchPhase Phase;
		/// <summary>
		/// スワイプ位置.
		/// </summary>
		public Vector2 Position;
		/// <summary>
		/// 移動量.
		/// </summary>
		public Vector2 DeltaPosition;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="iFingerID">指のID</param>
		/// <param name="iPhase">状態</param>
		/// <param name="iPosition">位置</param>
		/// <param name="iDeltaPosition">移動量</param>
		public Touch( int iFingerID, TouchPhase iPhase, Vector2 iPosition, Vector2 iDeltaPosition )
		{
			FingerID = iFingerID;
			Phase = iPhase;
			Position = iPosition;
			DeltaPosition = iDeltaPosition;
		}

		/// <summary>
		/// デフォルト.
		/// </summary>
		public static readonly Touch DEFAULT = new Touch( -1, TouchPhase.Canceled, Vector2.zero, Vector2.zero );
	}

	/// <summary>
	/// タッチの現在の状態のクラス.
	/// </summary>
	private class TouchState
	{
		/// <summary>
		/// 現在更新中かどうか.
		/// </summary>
		private bool mIsUpdate;

		/// <summary>
		/// タッチしているかどうか.
		/// </summary>
		private bool mIsTouch;

		/// <summary>
		/// タッチ情報.
		/// </summary>
		private Touch mTouch;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public TouchState()
		{
			mIsUpdate		= false;
			mIsTouch		= false;
			mTouch			= Touch.DEFAULT;
		}

		/// <summary>
		/// This still returns the last finger after release, because FinishUpdate keeps the ID when
		/// it clears the slot; Update uses it as the map key to remove.
		/// </summary>
		public int GetFingerID()
		{
			return mTouch.FingerID;
		}

		/// <summary>
		/// タッチしているかどうかを取得する.
		/// </summary>
		/// <returns>タッチしているならtrue</returns>
		public bool IsTouch()
		{
			return mIsTouch;
		}

		/// <summary>
		/// タッチしている場合にタッチ情報を取得する.
		/// </summary>
		/// <param name="oTouch">タッチ情報</param>
		/// <returns>タッチしているならtrue</returns>
		public bool GetTouch( out Touch oTouch )
		{
			oTouch = mTouch;
			return mIsTouch;
		}

		/// <summary>
		/// 更新の前処理.
		/// </summary>
		public void PrepareUpdate()
		{
			mIsUpdate = false;
		}

		/// <summary>
		/// 更新.
		/// </summary>
		/// <param name="iTouch">タッチ情報</param>
		public void Update( Touch iTouch )
		{
			// Only the first report for a slot in a frame counts. PrepareUpdate must clear the
			// flag before the next frame, or the slot stops changing.
			if( mIsUpdate )
			{
				return;
			}

			// A free slot takes the touch as Began with zero movement, whatever phase and delta
			// Unity reported.
			if( !mIsTouch )
			{
				mIsTouch					= true;
				mTouch						= iTouch;
				mTouch.Phase				= TouchPhase.Began;
				mTouch.DeltaPosition		= Vector2.zero;
			}
			else
			{
				if( iTouch.FingerID != mTouch.FingerID )
				{
					return;
				}

				// Movement is measured from the slot's last position. For example, (100,50)
				// followed by (104,50) gives (4,0) and Moved, while the same position gives
				// Stationary.
				mTouch.DeltaPosition		= iTouch.Position - mTouch.Position;
				mTouch.Position				= iTouch.Position;

				if( iTouch.Phase == TouchPhase.Ended )
				{
					mTouch.Phase			= TouchPhase.Ended;
				}
				else if( mTouch.DeltaPosition == Vector2.zero )
				{
					mTouch.Phase			= TouchPhase.Stationary;
				}
				else
				{
					mTouch.Phase			= TouchPhase.Moved;
				}
			}
			mIsUpdate = true;
		}

		/// <summary>
		/// 更新の最後.
		/// </summary>
		/// <returns>更新が行われているかどうか</returns>
		public bool FinishUpdate()
		{
			// A slot that got no report this frame is ending: the first such frame turns it to
			// Ended with zero movement, and the next one frees it.
			if( !mIsUpdate && mIsTouch )
			{
				if( mTouch.Phase == TouchPhase.Ended )
				{
					mIsTouch						= false;
					// The finger ID survives the reset so GetFingerID can still name the map key
					// to remove.
					int fingerID = mTouch.FingerID;
					mTouch							= Touch.DEFAULT;
					mTouch.FingerID = fingerID;
				}
				else
				{
					mTouch.Phase					= TouchPhase.Ended;
					mTouch.DeltaPosition			= Vector2.zero;
				}
			}
			return mIsTouch;
		}
	}

	/// <summary>
	/// タッチの現在の状態のリソース.
	/// </summary>
	private static TouchState[] sTouchStates = null;

	/// <summary>
	/// タッチの現在の状態を一時的に持つ。.
	/// </summary>
	private static Dictionary<int, TouchState> sTouchStateMap = null;

	/// <summary>
	/// タッチしているかどうかの数を取得する.
	/// </summary>
	/// <returns>タッチしているかどうかの数</returns>
	public static int GetTouchCount()
	{
		return sTouchStateMap.Count;
	}

	/// <summary>
	/// 画面がタッチされていて、かつタッチされている数が1つの場合はタッチ情報を取得する.
	/// </summary>
	/// <param name="oTouch">タッチ情報</param>
	/// <returns>画面がタッチされていればtrue</returns>
	public static bool GetTouch( out Touch oTouch )
	{
		return GetTouch( out oTouch, 0 );
	}

	/// <summary>
	/// 画面がタッチされていて、かつタッチされている数が1つの場合はタッチ情報を取得する.
	/// </summary>
	/// <param name="oTouch">タッチ情報</param>
	/// <param name="iIndex">n番目のタッチ情報か</param>
	/// <returns>画面がタッチされていればtrue</returns>
	public static bool GetTouch( out Touch oTouch, int iIndex )
	{
		// Counts active slots in pool order, not finger order. With slots 1 and 2 active, index 1
		// returns slot 2; past the last active slot the result is DEFAULT and false.
		int touch_turn;
		for( touch_turn = 0; touch_turn < TOUCH_MAX; ++touch_turn )
		{
			if( sTouchStates[touch_turn].IsTouch() )
			{
				if( iIndex == 0 )
				{
					break;
				}
				--iIndex;
			}
		}
		if( touch_turn < TOUCH_MAX )
		{
			return sTouchStates[touch_turn].GetTouch( out oTouch );
		}
		else
		{
			oTouch = Touch.DEFAULT;
			return false;
		}
	}

	public static bool GetTouchFromFingerID( out Touch oTouch, int iFingerID )
	{
		if( sTouchStateMap.ContainsKey( iFingerID ) )
		{
			return sTouchStateMap[iFingerID].GetTouch( out oTouch );
		}
		else
		{
			oTouch = Touch.DEFAULT;
			return false;
		}
	}

	protected override void Initialize()
	{
		sTouchStates		= new TouchState[TOUCH_MAX];
		sTouchStateMap		= new Dictionary<int, TouchState>();
		for( int touch_turn = 0; touch_turn < TOUCH_MAX;++touch_turn )
		{
			sTouchStates[touch_turn] = new TouchState();
		}
	}

	/// <summary>
	/// 更新.
	/// </summary>
	private void Update()
	{
		// Clearing the flags first lets each slot accept one report this frame, and lets
		// FinishUpdate spot the slots that got none.
		foreach( var touchState in sTouchStateMap.Values )
		{
			touchState.PrepareUpdate();
		}

		Touch touch	= Touch.DEFAULT;

		for( int touch_turn = 0; touch_turn < Input.touchCount; ++touch_turn )
		{
			UnityEngine.Touch native_touch = Input.GetTouch( touch_turn );
			touch.FingerID		= native_touch.fingerId;
			touch.Phase			= native_touch.phase;
			touch.Position		= native_touch.position;
			touch.DeltaPosition	= native_touch.deltaPosition;
			UpdateTouch( touch );
		}

		// Keys are gathered first and removed afterwards because a Dictionary cannot be changed
		// while it is being enumerated. The map holds at most one entry per slot, so TOUCH_MAX
		// entries fit.
		int[] removeKeys = new int[TOUCH_MAX];
		int removeKeyCount = 0;

		foreach( var touchState in sTouchStateMap.Values )
		{
			if( !touchState.FinishUpdate() )
			{
				removeKeys[removeKeyCount] = touchState.GetFingerID();
				++removeKeyCount;
			}
		}

		for( int removeKeyTurn = 0; removeKeyTurn < removeKeyCount; ++removeKeyTurn )
		{
			sTouchStateMap.Remove( removeKeys[removeKeyTurn] );
		}
	}

	/// <summary>
	/// タッチの更新.
	/// </summary>
	/// <param name="iTouch">タッチ情報</param>
	private void UpdateTouch( Touch iTouch )
	{
		if( sTouchStateMap.ContainsKey( iTouch.FingerID ) )
		{
			sTouchStateMap[iTouch.FingerID].Update( iTouch );
		}
		else
		{
			// A finger not yet mapped claims the first free slot; with all TOUCH_MAX slots busy,
			// it is not tracked.
			for( int touch_turn = 0; touch_turn < TOUCH_MAX; ++touch_turn )
			{
				if( sTouchStates[touch_turn].IsTouch() == false )
				{
					sTouchStates[touch_turn].Update( iTouch );
					sTouchStateMap.Add( iTouch.FingerID, sTouchStates[touch_turn] );
					break;
				}
			}
		}
	}
}
