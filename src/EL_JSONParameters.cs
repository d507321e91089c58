using UnityEngine;
using MiniJSON;
using System.Collections.Generic;

/// <summary>
/// JSON形式でのパラメータを取得するためのクラス.
/// </summary>
public class EL_JSONParameters
{
	/// <summary>
	/// パラメータ.
	/// </summary>
	private Dictionary<string, object> mParameters = null;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public EL_JSONParameters()
	{
		mParameters = new Dictionary<string, object>();
	}

	/// <summary>
	/// JSON形式の文字列でのパラメータを設定する.
	/// </summary>
	/// <param name="iJSONParameters">JSON形式の文字列でのパラメータ</param>
	public void SetParameters( string iJSONParameters )
	{
		// This replaces the whole dictionary. A non-object JSON value makes the cast throw, and a
		// null result is stored and makes later lookups throw.
		mParameters = ( Dictionary<string, object> )Json.Deserialize( iJSONParameters );
	}

	/// <summary>
	/// 各パラメータが登録されているかどうか.
	/// </summary>
	public bool Is( string iName )
	{
		return mParameters.ContainsKey( iName );
	}

	/// <summary>
	/// 各パラメータの値を取得する.
	/// </summary>
	public object Get( string iName )
	{
		// A missing key throws KeyNotFoundException, so check Is first.
		return mParameters[iName];
	}

	/// <summary>
	/// 各パラメータの値を取得する(int型).
	/// </summary>
	public int GetInt( string iName )
	{
		// MiniJSON stores integers as boxed long, so the value must be unboxed as long before
		// narrowing to int. Values outside the int range wrap, and non-integer numbers throw.
		return ( int )( ( long )Get( iName ) );
	}

	/// <summary>
	/// 各パラメータの値を取得する(long型).
	/// </summary>
	public long GetLong( string iName )
	{
		return ( long )Get( iName );
	}

	/// <summary>
	/// 各パラメータの値を取得する(bool型).
	/// </summary>
	public bool GetBool( string iName )
	{
		return ( bool )Get( iName );
	}

	/// <summary>
	/// 各パラメータの値を取得する(string型).
	/// </summary>
	public string GetString( string iName )
	{
		return ( string )Get( iName );
	}
}
