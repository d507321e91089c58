// スタンドイン: Unity の AndroidJNI. Java の仮想マシンの代わりに、Java の名前と同じ名前空間にある C# のスタンドインのクラスを呼ぶ.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// JNIの値.
	/// </summary>
	public struct jvalue
	{
		public bool z;
		public byte b;
		public char c;
		public short s;
		public int i;
		public long j;
		public float f;
		public double d;
		public IntPtr l;
	}

	/// <summary>
	/// JNI.
	/// </summary>
	public static class AndroidJNI
	{
		/// <summary>
		/// ハンドルが指すもの(クラス、メソッド、文字列). ハンドルは添字+1.
		/// </summary>
		private static readonly List<object> sReferences = new List<object>();

		/// <summary>
		/// クラスを探す. スタンドインのクラスでなければゼロ.
		/// </summary>
		public static IntPtr FindClass( string iName )
		{
			Type type = typeof( AndroidJNI ).Assembly.GetType( iName.Replace( '/', '.' ) );
			return type == null ? IntPtr.Zero : NewReference( type );
		}

		/// <summary>
		/// 例外をクリアする. 例外は残らない.
		/// </summary>
		public static void ExceptionClear()
		{
		}

		/// <summary>
		/// 文字列を作る.
		/// </summary>
		public static IntPtr NewStringUTF( string iText )
		{
			return NewReference( iText );
		}

		/// <summary>
		/// 静的メソッドを名前で探す.
		/// </summary>
		public static IntPtr GetStaticMethodID( IntPtr iClass, string iName, string iSignature )
		{
			// Unlike JNI, which matches the name together with the signature, this stub ignores
			// the signature and finds the method by name alone, so overloaded methods are not told
			// apart.
			return NewReference( ( ( Type )sReferences[( int )iClass - 1] ).GetMethod( iName ) );
		}

		/// <summary>
		/// 真偽値を返す静的メソッドを呼ぶ.
		/// </summary>
		public static bool CallStaticBooleanMethod( IntPtr iClass, IntPtr iMethod, jvalue[] iArguments )
		{
			var method = ( MethodInfo )sReferences[( int )iMethod - 1];
			ParameterInfo[] parameters = method.GetParameters();
			var arguments = new object[parameters.Length];
			for( int i = 0; i < parameters.Length; ++i )
			{
				Type type = parameters[i].ParameterType;
				arguments[i] = type == typeof( string ) ? sReferences[( int )iArguments[i].l - 1] : typeof( jvalue ).GetFields().First( field => field.FieldType == type ).GetValue( iArguments[i] );
			}
			return ( bool )method.Invoke( null, arguments );
		}

		/// <summary>
		/// ハンドルを作る.
		/// </summary>
		private static IntPtr NewReference( object iTarget )
		{
			sReferences.Add( iTarget );
			return ( IntPtr )sReferences.Count;
		}
	}
}
