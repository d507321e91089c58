// スタンドイン: Unity の Java 側の UnityPlayer. プラグインからのメッセージを、次のフレームでゲームオブジェクトに届ける.
using UnityEngine;

namespace com.unity3d.player
{
	/// <summary>
	/// Unity の Java 側.
	/// </summary>
	public static class UnityPlayer
	{
		/// <summary>
		/// 名前のゲームオブジェクトの振る舞いに、次のフレームでメソッドを文字列付きで呼ばせる.
		/// </summary>
		public static void UnitySendMessage( string iGameObjectName, string iMethod, string iMessage )
		{
			MonoBehaviour.sMessages.Add( () =>
			{
				foreach( var behaviour in MonoBehaviour.sBehaviours.ToArray() )
				{
					// Calls every object of that name, while Unity sends to a single object found
					// by name.
					if( behaviour.name == iGameObjectName )
					{
						behaviour.Send( iMethod, iMessage );
					}
				}
			} );
		}
	}
}
