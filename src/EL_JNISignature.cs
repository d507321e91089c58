/*
 * Builds JNI type descriptor strings from the primitive codes below, for use as method and field
 * signatures.
 */
using UnityEngine;
using System;

/// <summary>
/// JNIの引数用。
/// </summary>
public class EL_JNISignature
{
	public const string VOID							= "V";
	public const string BOOL							= "Z";
	public const string BYTE							= "B";
	public const string CHAR							= "C";
	public const string SHORT							= "S";
	public const string INT								= "I";
	public const string LONG							= "J";
	public const string FLOAT							= "F";
	public const string DOUBLE							= "D";
	public const string STRING							= "Ljava/lang/String;";

	private	const string CLASS							= "L{0};";
	private	const string ARRAY							= "[{0}";
	private	const string FUNCTION						= "({0}){1}";

	/// <summary>
	/// 引数のタイプからシグネチャに変換. クラス型
	/// </summary>
	public static string Class( string iClassName )
	{
		// Class names use slashes, so "java/lang/Object" gives "Ljava/lang/Object;".
		return string.Format( CLASS, iClassName );
	}

	// 配列
	public static string Array( string iSignature )
	{
		// Each call adds one bracket, so Array(Array(INT)) gives "[[I".
		return string.Format( ARRAY, iSignature );
	}

	// メソッドのシグネチャ
	public static string Function( string iReturn , params string[] iArguments )
	{
		string Arguments = string.Empty;
		for( int i = 0 ; i < iArguments.Length ; ++i )
		{
			Arguments += iArguments[i] ;
		}
		// Arguments are joined with no separator, so Function(VOID, INT, STRING) gives
		// "(ILjava/lang/String;)V", and no arguments gives "()V".
		return string.Format( FUNCTION , Arguments , iReturn );
	}
}
