// スタンドイン: Unity エンジンの数学、入力、描画、リソース、ログ. 呼ばれるものだけを持ち、描画はしない.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// 2次元ベクトル.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		/// <summary>
		/// ゼロ.
		/// </summary>
		public static readonly Vector2 zero = new Vector2( 0.0f, 0.0f );

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public Vector2( float iX, float iY )
		{
			x = iX;
			y = iY;
		}

		/// <summary>
		/// 長さ.
		/// </summary>
		public float magnitude
		{
			get { return ( float )Math.Sqrt( x * x + y * y ); }
		}

		public static Vector2 operator -( Vector2 iLeft, Vector2 iRight )
		{
			return new Vector2( iLeft.x - iRight.x, iLeft.y - iRight.y );
		}

		public static bool operator ==( Vector2 iLeft, Vector2 iRight )
		{
			return iLeft.x == iRight.x && iLeft.y == iRight.y;
		}

		public static bool operator !=( Vector2 iLeft, Vector2 iRight )
		{
			return !( iLeft == iRight );
		}

		public override bool Equals( object iOther )
		{
			return iOther is Vector2 other && this == other;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine( x, y );
		}
	}

	/// <summary>
	/// 3次元ベクトル.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public Vector3( float iX, float iY, float iZ )
		{
			x = iX;
			y = iY;
			z = iZ;
		}
	}

	/// <summary>
	/// 回転.
	/// </summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		/// <summary>
		/// 回転なし.
		/// </summary>
		public static readonly Quaternion identity = new Quaternion( 0.0f, 0.0f, 0.0f, 1.0f );

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public Quaternion( float iX, float iY, float iZ, float iW )
		{
			x = iX;
			y = iY;
			z = iZ;
			w = iW;
		}

		/// <summary>
		/// オイラー角(度)から作る. Z、X、Y の順に回す.
		/// </summary>
		public static Quaternion Euler( Vector3 iEuler )
		{
			return Axis( 0.0f, 1.0f, 0.0f, iEuler.y ) * Axis( 1.0f, 0.0f, 0.0f, iEuler.x ) * Axis( 0.0f, 0.0f, 1.0f, iEuler.z );
		}

		/// <summary>
		/// 軸の周りの回転.
		/// </summary>
		private static Quaternion Axis( float iX, float iY, float iZ, float iDegree )
		{
			double half = iDegree * Math.PI / 360.0;
			float sin = ( float )Math.Sin( half );
			return new Quaternion( iX * sin, iY * sin, iZ * sin, ( float )Math.Cos( half ) );
		}

		public static Quaternion operator *( Quaternion iLeft, Quaternion iRight )
		{
			return new Quaternion(
				iLeft.w * iRight.x + iLeft.x * iRight.w + iLeft.y * iRight.z - iLeft.z * iRight.y,
				iLeft.w * iRight.y - iLeft.x * iRight.z + iLeft.y * iRight.w + iLeft.z * iRight.x,
				iLeft.w * iRight.z + iLeft.x * iRight.y - iLeft.y * iRight.x + iLeft.z * iRight.w,
				iLeft.w * iRight.w - iLeft.x * iRight.x - iLeft.y * iRight.y - iLeft.z * iRight.z );
		}
	}

	/// <summary>
	/// 数学.
	/// </summary>
	public static class Mathf
	{
		/// <summary>
		/// 範囲に収める.
		/// </summary>
		public static float Clamp( float iValue, float iMin, float iMax )
		{
			return Math.Min( Math.Max( iValue, iMin ), iMax );
		}
	}

	/// <summary>
	/// タッチの状態.
	/// </summary>
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	/// <summary>
	/// タッチ.
	/// </summary>
	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	/// <summary>
	/// 入力.
	/// </summary>
	public static class Input
	{
		/// <summary>
		/// 今のフレームのタッチ.
		/// </summary>
		private static Touch[] sTouches = new Touch[0];

		/// <summary>
		/// タッチの数.
		/// </summary>
		public static int touchCount
		{
			get { return sTouches.Length; }
		}

		/// <summary>
		/// タッチを取得する.
		/// </summary>
		public static Touch GetTouch( int iIndex )
		{
			return sTouches[iIndex];
		}

		/// <summary>
		/// 次のフレームのタッチを設定する(ホスト側の役).
		/// </summary>
		public static void SetTouches( params Touch[] iTouches )
		{
			sTouches = iTouches;
		}
	}

	/// <summary>
	/// マテリアル. 中身は持たない.
	/// </summary>
	public class Material : Object
	{
		/// <summary>
		/// 名前から作る.
		/// </summary>
		internal Material( string iName )
		{
			name = iName;
		}

		/// <summary>
		/// 複製する.
		/// </summary>
		public Material( Material iSource ) : this( iSource.name )
		{
		}
	}

	/// <summary>
	/// レンダラー. 描画はしない.
	/// </summary>
	public class Renderer : Component
	{
		/// <summary>
		/// このレンダラーだけのマテリアル.
		/// </summary>
		private Material mMaterial;

		/// <summary>
		/// 共有マテリアル.
		/// </summary>
		public Material sharedMaterial;

		/// <summary>
		/// このレンダラーだけのマテリアル. 初めて読むときに共有マテリアルを複製する.
		/// </summary>
		public Material material
		{
			get
			{
				if( sharedMaterial != null && sharedMaterial != mMaterial )
				{
					mMaterial = new Material( sharedMaterial );
					sharedMaterial = mMaterial;
				}
				return sharedMaterial;
			}
			set
			{
				mMaterial = value;
				sharedMaterial = value;
			}
		}
	}

	/// <summary>
	/// リソース. 実行ファイルの隣の Resources フォルダから読む.
	/// </summary>
	public static class Resources
	{
		/// <summary>
		/// 読み込む. マテリアルは Resources/パス.mat の空のファイル. 無ければnull.
		/// </summary>
		public static Object Load( string iPath, Type iType )
		{
			string file = Path.Combine( AppContext.BaseDirectory, "Resources", iPath + ".mat" );
			return iType == typeof( Material ) && File.Exists( file ) ? new Material( Path.GetFileName( iPath ) ) : null;
		}

		/// <summary>
		/// アンロードする. 持っているものはない.
		/// </summary>
		public static void UnloadAsset( Object iAsset )
		{
		}
	}

	/// <summary>
	/// ログ.
	/// </summary>
	public static class Debug
	{
		/// <summary>
		/// エラーを標準エラーに出す.
		/// </summary>
		public static void LogError( object iMessage )
		{
			Console.Error.WriteLine( iMessage );
		}
	}

	/// <summary>
	/// コンポーネントのメニュー.
	/// </summary>
	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute( string iMenuName )
		{
		}
	}

	public class Collider
	{
	}

	public class Collision
	{
	}

	public class RenderTexture
	{
	}
}
