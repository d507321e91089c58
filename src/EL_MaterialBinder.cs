using UnityEngine;

/// <summary>
/// マテリアル結合クラス.
/// </summary>
[AddComponentMenu( "EL/Scripts/Material Binder" )]
public class EL_MaterialBinder : MonoBehaviour
{
	/// <summary>
	/// マテリアルのパス.
	/// </summary>
	public string	MaterialPath;

	/// <summary>
	/// 共有状態かどうか.
	/// </summary>
	public bool		IsShared					= true;

	/// <summary>
	/// 読み込まれているかどうか.
	/// </summary>
	private bool	mIsLoaded;

	/// <summary>
	/// マテリアルを読み込む.
	/// </summary>
	public void LoadMaterial()
	{
		// This guard keeps repeated calls from adding extra references to the manager's count.
		if( mIsLoaded )
		{
			return;
		}

		Material material = EL_MaterialManager.Load( MaterialPath );
	
		if( material == null )
		{
			return;
		}

		SetMaterial( material );
		mIsLoaded = true;
	}

	/// <summary>
	/// マテリアルをアンロードする.
	/// </summary>
	public void UnloadMaterial()
	{
		if( !mIsLoaded )
		{
			return;
		}

		// This releases one reference. The asset itself is unloaded only when the manager's count
		// reaches zero.
		EL_MaterialManager.Unload( MaterialPath );
		SetMaterial( null );
		mIsLoaded = false;
	}

	/// <summary>
	/// マテリアルを取得する.
	/// </summary>
	public Material GetMaterial()
	{
		return GetMaterial( IsShared );
	}

	/// <summary>
	/// マテリアルを取得する(共有状態指定）.
	/// </summary>
	/// <param name="iIsShared">共有状態かどうか</param>
	public Material GetMaterial( bool iIsShared )
	{
		Renderer material_renderer = GetComponent<Renderer>();

		if( material_renderer == null )
		{
			return null;
		}

		// Renderer.material creates a per-renderer copy on first access, while sharedMaterial
		// changes every user of the asset.
		return iIsShared ? material_renderer.sharedMaterial : material_renderer.material;
	}

	/// <summary>
	/// マテリアルを設定する.
	/// </summary>
	public void SetMaterial( Material iMaterial )
	{
		SetMaterial( IsShared, iMaterial );
	}

	/// <summary>
	/// マテリアルを設定する(共有状態指定）.
	/// </summary>
	/// <param name="iIsShared">共有状態かどうか</param>
	public void SetMaterial( bool iIsShared, Material iMaterial )
	{
		Renderer material_renderer = GetComponent<Renderer>();

		if( material_renderer == null )
		{
			return;
		}

		if( iIsShared )
		{
			material_renderer.sharedMaterial = iMaterial;
		}
		else
		{
			material_renderer.material = iMaterial;
		}
	}

	/// <summary>
	/// Awake.
	/// </summary>
	private void Awake()
	{
		// OnDestroyでの処理を簡単にするためにここで初期化
		mIsLoaded = false;

		// Loading here pairs with the unload in OnDestroy, keeping the manager's reference count
		// balanced per component.
		LoadMaterial();
	}

	/// <summary>
	/// OnDestroy.
	/// </summary>
	private void OnDestroy()
	{
		UnloadMaterial();
	}
}
