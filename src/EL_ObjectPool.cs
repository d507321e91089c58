using UnityEngine;

/// <summary>
/// オブジェクトプールクラス.
/// </summary>
/// <typeparam name="T_TYPE">生成オブジェクトの区分</typeparam>
public class EL_ObjectPool<T_TYPE> : EL_Singleton<EL_ObjectPool<T_TYPE>>
{
	/// <summary>
	/// 親.
	/// </summary>
	private static Transform sTransform = null;

	/// <summary>
	/// 生成数を取得する.
	/// </summary>
	/// <returns>生成数</returns>
	public static int GetCount()
	{
		// Only direct children are counted. Objects passed to Destroy are still counted until the
		// end of the frame.
		return sTransform.childCount;
	}

	/// <summary>
	/// 生成.
	/// </summary>
	/// <param name="iResource">リソース</param>
	/// <param name="iPosition">生成座標</param>
	/// <param name="iRotation">生成座標</param>
	/// <returns>生成したオブジェクト</returns>
	public static GameObject Generate( GameObject iResource, Vector3 iPosition, Quaternion iRotation )
	{
		GameObject newObject = Instantiate( iResource, iPosition, iRotation ); 
		// Reparenting keeps the world position and rotation that were given.
		newObject.transform.parent = sTransform;
		return newObject;
	}

	/// <summary>
	/// 生成したオブジェクトを全てクリアする.
	/// </summary>
	public static void Clear()
	{
		foreach( Transform childTransform in sTransform )
		{
			if( childTransform.parent == sTransform )
			{
				Destroy( childTransform.gameObject );
			}
		}
	}

	/// <summary>
	/// Statics are separate for each closed T_TYPE, so each type argument has its own pool and
	/// parent.
	/// </summary>
	protected override void Initialize()
	{
		sTransform	= transform;
	}
}
