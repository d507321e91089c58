// スタンドイン: Unity エンジンのオブジェクト、コンポーネントとフレームの実行. Unity は作り直さず、このライブラリが呼ぶものだけを持つ.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// オブジェクトの基底.
	/// </summary>
	public class Object
	{
		/// <summary>
		/// 名前.
		/// </summary>
		public virtual string name { get; set; }

		/// <summary>
		/// 複製する.
		/// </summary>
		public static T Instantiate<T>( T iOriginal ) where T : Object
		{
			Transform original = ( iOriginal as GameObject )?.transform ?? ( iOriginal as Component ).transform;
			return Instantiate( iOriginal, original.localPosition, original.localRotation );
		}

		/// <summary>
		/// 位置と回転を指定して複製する. 子を含めて複製し、複製の Awake を呼ぶ.
		/// </summary>
		public static T Instantiate<T>( T iOriginal, Vector3 iPosition, Quaternion iRotation ) where T : Object
		{
			GameObject original = ( iOriginal as GameObject ) ?? ( iOriginal as Component ).gameObject;
			var behaviours = new List<MonoBehaviour>();
			GameObject clone = original.Clone( null, behaviours );
			clone.name = original.name + "(Clone)";
			clone.transform.localPosition = iPosition;
			clone.transform.localRotation = iRotation;
			foreach( var behaviour in behaviours )
			{
				behaviour.Send( "Awake" );
			}
			return ( T )( iOriginal is Component component ? clone.mComponents[original.mComponents.IndexOf( component )] : ( Object )clone );
		}

		/// <summary>
		/// ゲームオブジェクトを破棄する. 子を含めて OnDestroy を呼び、親とフレームから外す.
		/// </summary>
		public static void Destroy( Object iObject )
		{
			// Unity's Destroy also takes components and defers destruction to the end of the
			// frame; this stub casts to GameObject, so a component argument throws, and it calls
			// OnDestroy at once, leaving the object and its components still readable afterwards.
			var gameObject = ( GameObject )iObject;
			foreach( var behaviour in gameObject.transform.GetComponentsInChildren<MonoBehaviour>() )
			{
				MonoBehaviour.sBehaviours.Remove( behaviour );
				behaviour.Send( "OnDestroy" );
			}
			gameObject.transform.parent = null;
		}
	}

	/// <summary>
	/// ゲームオブジェクト.
	/// </summary>
	public class GameObject : Object
	{
		/// <summary>
		/// コンポーネント. 先頭は Transform.
		/// </summary>
		internal readonly List<Component> mComponents = new List<Component>();

		/// <summary>
		/// タグ.
		/// </summary>
		public string tag = "Untagged";

		/// <summary>
		/// レイヤー.
		/// </summary>
		public int layer;

		/// <summary>
		/// トランスフォーム.
		/// </summary>
		public Transform transform { get; }

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GameObject( string iName )
		{
			name = iName;
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// コンポーネントを追加し、アクティブなオブジェクトと同じく Awake を呼ぶ.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			// Unity のシリアライズと同じく、文字列のフィールドは空文字列で始まる.
			foreach( var field in typeof( T ).GetFields() )
			{
				if( field.FieldType == typeof( string ) && field.GetValue( component ) == null )
				{
					field.SetValue( component, "" );
				}
			}
			Attach( component );
			( component as MonoBehaviour )?.Send( "Awake" );
			return component;
		}

		/// <summary>
		/// コンポーネントを取得する.
		/// </summary>
		public T GetComponent<T>()
		{
			return mComponents.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// コンポーネントを付け、振る舞いならフレームに加える.
		/// </summary>
		private void Attach( Component iComponent )
		{
			iComponent.gameObject = this;
			mComponents.Add( iComponent );
			if( iComponent is MonoBehaviour behaviour )
			{
				MonoBehaviour.sBehaviours.Add( behaviour );
			}
		}

		/// <summary>
		/// 子を含めて複製する.
		/// </summary>
		/// <param name="iParent">複製の親</param>
		/// <param name="oBehaviours">複製した振る舞い</param>
		internal GameObject Clone( Transform iParent, List<MonoBehaviour> oBehaviours )
		{
			var clone = new GameObject( name ) { tag = tag, layer = layer };
			clone.transform.parent = iParent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale = transform.localScale;
			foreach( var component in mComponents.Skip( 1 ) )
			{
				// The copy is shallow, so references a component holds to objects inside the
				// copied hierarchy still point at the originals, whereas Unity's Instantiate
				// remaps them to the clones.
				Component copy = component.Copy();
				clone.Attach( copy );
				if( copy is MonoBehaviour behaviour )
				{
					oBehaviours.Add( behaviour );
				}
			}
			foreach( Transform child in transform )
			{
				child.gameObject.Clone( clone.transform, oBehaviours );
			}
			return clone;
		}
	}

	/// <summary>
	/// コンポーネント.
	/// </summary>
	public class Component : Object
	{
		/// <summary>
		/// 付いているゲームオブジェクト.
		/// </summary>
		public GameObject gameObject { get; internal set; }

		/// <summary>
		/// トランスフォーム.
		/// </summary>
		public Transform transform
		{
			get { return gameObject.transform; }
		}

		/// <summary>
		/// 名前. ゲームオブジェクトの名前.
		/// </summary>
		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		/// <summary>
		/// コンポーネントを取得する.
		/// </summary>
		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// 自身と全ての子孫のコンポーネントを取得する.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>( gameObject.mComponents.OfType<T>() );
			foreach( Transform child in transform )
			{
				found.AddRange( child.GetComponentsInChildren<T>() );
			}
			return found.ToArray();
		}

		/// <summary>
		/// フィールドの値を複製する.
		/// </summary>
		internal Component Copy()
		{
			return ( Component )MemberwiseClone();
		}
	}

	/// <summary>
	/// トランスフォーム.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		/// <summary>
		/// 親.
		/// </summary>
		private Transform mParent;

		/// <summary>
		/// 子.
		/// </summary>
		private readonly List<Transform> mChildren = new List<Transform>();

		/// <summary>
		/// 位置.
		/// </summary>
		public Vector3 localPosition;

		/// <summary>
		/// 回転.
		/// </summary>
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// スケール.
		/// </summary>
		public Vector3 localScale = new Vector3( 1.0f, 1.0f, 1.0f );

		/// <summary>
		/// 親. 設定すると子を移す.
		/// </summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				mParent?.mChildren.Remove( this );
				mParent = value;
				// Unity keeps the world position when parent is set, but this setter leaves
				// localPosition, localRotation and localScale unchanged.
				mParent?.mChildren.Add( this );
			}
		}

		/// <summary>
		/// 子の数.
		/// </summary>
		public int childCount
		{
			get { return mChildren.Count; }
		}

		/// <summary>
		/// 子を列挙する. 途中で子が破棄されても続く.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return mChildren.ToArray().GetEnumerator();
		}
	}

	/// <summary>
	/// 振る舞い.
	/// </summary>
	public class MonoBehaviour : Component
	{
		/// <summary>
		/// 生きている振る舞い.
		/// </summary>
		internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();

		/// <summary>
		/// 次のフレームで届けるメッセージ.
		/// </summary>
		internal static readonly List<Action> sMessages = new List<Action>();

		/// <summary>
		/// 1フレームを進める. 前に送られたメッセージを届け、生きている振る舞いの Update を呼ぶ.
		/// </summary>
		public static void RunFrame()
		{
			++Time.frameCount;
			Action[] messages = sMessages.ToArray();
			sMessages.Clear();
			foreach( var message in messages )
			{
				message();
			}
			// Unlike Unity, this loop never calls Start before a behaviour's first Update.
			foreach( var behaviour in sBehaviours.ToArray() )
			{
				if( sBehaviours.Contains( behaviour ) )
				{
					behaviour.Send( "Update" );
				}
			}
		}

		/// <summary>
		/// 名前のメソッドをアクセス修飾子に関わらず探して呼ぶ. 無ければ何もしない.
		/// </summary>
		internal void Send( string iMethod, params object[] iArguments )
		{
			for( Type type = GetType(); type != typeof( MonoBehaviour ); type = type.BaseType )
			{
				MethodInfo method = type.GetMethod( iMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
				if( method != null )
				{
					method.Invoke( this, BindingFlags.DoNotWrapExceptions, null, iArguments, null );
					return;
				}
			}
		}
	}

	/// <summary>
	/// 時間.
	/// </summary>
	public static class Time
	{
		/// <summary>
		/// 進んだフレームの数.
		/// </summary>
		public static int frameCount { get; internal set; }
	}
}
