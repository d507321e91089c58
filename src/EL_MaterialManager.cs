/*
 * Shares materials loaded from Resources under "Materials/" by path. A reference count ensures
 * each asset is loaded once and unloaded when its last user releases it, so Load and Unload calls
 * must pair up per path.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// マテリアルマネージャー.
/// </summary>
public class EL_MaterialManager
{
	/// <summary>
	/// マテリアル情報.
	/// </summary>
	private class MaterialInformation
	{
		/// <summary>
		/// パス.
		/// </summary>
		public string	Path;
		/// <summary>
		/// 参照数.
		/// </summary>
		public int ReferenceCount;
		/// <summary>
		/// マテリアル.
		/// </summary>
		public Material Material;
	}

	private const string MATERIAL_RESOURCE_PATH_FORMAT	= "Materials/{0}";

	private static Dictionary<string, MaterialInformation> sMaterialMap = new Dictionary<string, MaterialInformation>();

	/// <summary>
	/// 読み込み.
	/// </summary>
	/// <param name="iMaterialPath">マテリアルのパス</param>
	/// <returns>マテリアルあるいはnull</returns>
	public static Material Load( string iMaterialPath )
	{
		MaterialInformation materialInformation = null;

		// A first Load creates the entry at zero and the increment below raises it to one, so
		// first and repeat Loads both count once.
		if( sMaterialMap.ContainsKey( iMaterialPath ) )
		{
			materialInformation = sMaterialMap[iMaterialPath];
		}
		else
		{
			materialInformation = new MaterialInformation();
			materialInformation.Path			= iMaterialPath;
			materialInformation.ReferenceCount	= 0;
			// A missing asset is cached and counted as a null material, so the path still needs
			// Unload to drop the entry.
			materialInformation.Material		= LoadResource( iMaterialPath );

			sMaterialMap.Add( iMaterialPath, materialInformation );
		}

		++materialInformation.ReferenceCount;

		return materialInformation.Material;
	}

	/// <summary>
	/// アンロード.
	/// </summary>
	/// <param name="iMaterialPath">マテリアルのパス</param>
	public static void Unload( string iMaterialPath )
	{
		// Unknown paths are ignored, so extra Unloads after removal do nothing.
		if( !sMaterialMap.ContainsKey( iMaterialPath ) )
		{
			return;
		}

		MaterialInformation materialInformation = sMaterialMap[iMaterialPath];

		// For example, after two Loads, the first Unload leaves one reference. The second unloads
		// the asset and removes the entry, so a later Load reads it again.
		if( --materialInformation.ReferenceCount <= 0 )
		{
			UnloadResource( materialInformation.Material );
			materialInformation.Material = null;
			sMaterialMap.Remove( iMaterialPath );
		}
	}

	/// <summary>
	/// 読み込み.
	/// </summary>
	/// <returns>マテリアル</returns>
	private static Material LoadResource( string iMaterialPath )
	{
		string path = string.Format( MATERIAL_RESOURCE_PATH_FORMAT, iMaterialPath ); 
		return Resources.Load( path, typeof( Material ) ) as Material;
	}

	/// <summary>
	/// アンロード.
	/// </summary>
	/// <param name="iResource">リソース</param>
	private static void UnloadResource( Material iResource )
	{
		Resources.UnloadAsset( iResource );
	}
}
