using UnityEngine;

/// <summary>
/// シングルトンの基底クラス.
/// </summary>
/// <typeparam name="T">シングルトンのクラス</typeparam>
public abstract class EL_Singleton<T> : MonoBehaviour
{
	/// <summary>
	/// 初期化.
	/// </summary>
	protected abstract void Initialize();

	/// <summary>
	/// Awake.
	/// </summary>
	private void Awake()
	{
		Initialize();
	}
}
