using UnityEngine;

public class EL_PinchScale : MonoBehaviour
{
	/// <summary>
	/// 拡縮を有効にするかどうか.
	/// </summary>
	public bool Enable						= true;

	/// <summary>
	/// X軸の拡縮を行うかどうか.
	/// </summary>
	public bool IsX							= true;

	/// <summary>
	/// Y軸の拡縮を行うかどうか.
	/// </summary>
	public bool IsY							= true;

	/// <summary>
	/// Z軸の拡縮を行うかどうか.
	/// </summary>
	public bool IsZ							= true;

	/// <summary>
	/// デフォルトのスケール.
	/// </summary>
	public float ScaleDefault				= 1.0f;

	/// <summary>
	/// 拡縮の最小値.
	/// </summary>
	public float ScaleMin					= 1.0f;

	/// <summary>
	/// 拡縮の最大値.
	/// </summary>
	public float ScaleMax					= 10.0f;

	/// <summary>
	/// 必要なタッチの移動量と拡縮の倍率を落とすかする値.
	/// </summary>
	public float ScaleSpeed					= 0.1f;

	/// <summary>
	/// 拡縮の倍率.
	/// </summary>
	public float ScaleRate					= 0.8f;

	private Transform mTransform;
	private Vector3 mScale;

	/// <summary>
	/// タッチしているかどうか.
	/// </summary>
	private bool mIsTouch;

	/// <summary>
	/// 前回のタッチ座標距離.
	/// </summary>
	private float mPreviousLength;

	/// <summary>
	/// 目標スケール.
	/// </summary>
	private float mTarget;

	/// <summary>
	/// 現在のスケール.
	/// </summary>
	private float mCurrent;

	/// <summary>
	/// スケールを停止する.
	/// </summary>
	public void Stop()
	{
		mTarget = mCurrent;
	}

	/// <summary>
	/// スケールを指定する.
	/// </summary>
	/// <param name="iScale">スケール</param>
	public void SetScale( float iScale )
	{
		// The target is clamped here, but the value set in Awake from ScaleDefault is not.
		mTarget = Mathf.Clamp( iScale, ScaleMin, ScaleMax );
	}

	private void Awake()
	{
		mTransform = transform;
		// Axes that are switched off keep the scale they had at Awake.
		mScale = mTransform.localScale;

		mIsTouch = false;
		mPreviousLength = 0.0f;
		mTarget = ScaleDefault;
		mCurrent = ScaleDefault;
	}

	private void Update()
	{
		// Only exactly two touches pinch. Any other count ends the pinch.
		if( Enable && Input.touchCount == 2 )
		{
			Vector2 touchPosition0 = Input.GetTouch( 0 ).position;
			Vector2 touchPosition1 = Input.GetTouch( 1 ).position;
			Vector2 touchPosition = touchPosition0 - touchPosition1;
			float touchPositionLength = touchPosition.magnitude;

			// The first frame of a pinch only records the distance, so a stale distance from an
			// earlier pinch causes no jump.
			if( mIsTouch )
			{
				// For example, a distance growing by 50 pixels with ScaleSpeed 0.1 raises the
				// target by 5 before clamping.
				SetScale( mTarget + ( touchPositionLength - mPreviousLength ) * ScaleSpeed );
			}

			mPreviousLength = touchPositionLength;

			mIsTouch = true;
		}
		else
		{
			mIsTouch = false;
		}

		mCurrent = EL_Utility.RateMoveValue( mCurrent, mTarget, ScaleRate, 0.0f );

		if( IsX )
		{
			mScale.x = mCurrent;
		}
		if( IsY )
		{
			mScale.y = mCurrent;
		}
		if( IsZ )
		{
			mScale.z = mCurrent;
		}

		mTransform.localScale = mScale;
	}
}
