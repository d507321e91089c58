using System;

/// <summary>
/// ユーティリティ.
/// </summary>
public class EL_Utility
{
	/// <summary>
	/// 現在値を目標値へ残りの差の割合だけ近づける.
	/// </summary>
	/// <param name="iCurrent">現在値</param>
	/// <param name="iTarget">目標値</param>
	/// <param name="iRate">割合</param>
	/// <param name="iLast">残りの差がこれ以下なら目標値にする</param>
	/// <returns>近づけた値</returns>
	public static float RateMoveValue( float iCurrent, float iTarget, float iRate, float iLast )
	{
		float value = iCurrent + ( iTarget - iCurrent ) * iRate;
		return Math.Abs( iTarget - value ) <= iLast ? iTarget : value;
	}
}
