/*
 * Helpers for Android JNI calls: joining package paths, finding a Java class with error logging,
 * and packing C# values into a jvalue argument array.
 */
using System;
using UnityEngine;

/// <summary>
/// JNIのユーティリティ.
/// </summary>
public class EL_JNIUtility
{
	/// <summary>
	/// 引数無しのメソッド呼び出し用。
	/// </summary>
	public static readonly jvalue[] NO_PARAMS = new jvalue[]{ new jvalue() } ; 

	/// <summary>
	/// パッケージを組み合わせる。
	/// </summary>
	public static string CombinePackage( string iFirst, string iSecond )
	{
		// JNI class names separate packages with slashes, so "a/b" and "C" give "a/b/C".
		return iFirst + "/" + iSecond ;
	}

	/// <summary>
	/// クラスを取得する。　【要ラッパー】
	/// </summary>
	public static IntPtr GetClass( string iClass_FullName )
	{
		IntPtr ret = AndroidJNI.FindClass( iClass_FullName );

		// FindClass returns zero when the class is missing and leaves a Java exception pending;
		// clearing it lets later JNI calls proceed.
		if( ret == IntPtr.Zero )
		{
			Debug.LogError( string.Format( "Class \"{0}\" is not found." , iClass_FullName ) );
			AndroidJNI.ExceptionClear();
		}
		return ret;
	}

	/// <summary>
	/// メソッドの引数を配列化する。
	/// </summary>
	public static jvalue[] MakeParams( params object[] iParams )
	{
		jvalue[] retParams = new jvalue[iParams.Length];

		for( int i = 0; i < iParams.Length; ++i )
		{
			jvalue prm = new jvalue();

			var param = iParams[i];
			// Dispatch uses the exact runtime type, so a null element throws here, and types such
			// as uint or enums fall through to the last branch.
			var param_type = param.GetType();

			if( param_type == typeof( System.Boolean ) )
			{
				prm.z = ( bool )param;
			}
			else if( param_type == typeof( System.Byte ) )
			{
				prm.b = ( byte )param;
			}
			else if( param_type == typeof( System.Char ) )
			{
				prm.c = ( char )param;
			}
			else if( param_type == typeof( System.Int16 ) )
			{
				prm.s = ( short )param;
			}
			else if( param_type == typeof( System.Int32 ) )
			{
				prm.i = ( int )param;
			}
			else if( param_type == typeof( System.Int64 ) )
			{
				prm.j = ( long )param;
			}
			else if( param_type == typeof( System.Single ) )
			{
				prm.f = ( float )param;
			}
			else if( param_type == typeof( System.Double ) )
			{
				prm.d = ( double )param;
			}
			else if( param_type == typeof( System.String ) )
			{
           	    // Each string becomes a new Java string reference stored in the array.
           	    prm.l = AndroidJNI.NewStringUTF((string)param);
			}
			else
			{
				// Any other value must be a boxed IntPtr; otherwise this unboxing cast throws
				// InvalidCastException.
				prm.l = ( IntPtr )param;
			}

			retParams[i] = prm;
		}

		return retParams;
	}
}
