// スタンドイン: Android の課金プラグイン(Java のクラス com/el/purchase/Purchase). 課金サービスは作り直さない.
// 支払いはなく、購入の依頼は失敗で答える. 支払い済みにできるのはテスト自身の Pay の呼び出しだけ.
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.el.purchase
{
	/// <summary>
	/// 課金プラグイン.
	/// </summary>
	public static class Purchase
	{
		/// <summary>
		/// プロダクトの種類：消費型.
		/// </summary>
		private const int CONSUMABLE = 0;

		/// <summary>
		/// 答えを受けるゲームオブジェクトの名前.
		/// </summary>
		private static string sGameObjectName;

		/// <summary>
		/// 登録中かどうか.
		/// </summary>
		private static bool sIsRegistering;

		/// <summary>
		/// 登録されたプロダクトと種類.
		/// </summary>
		private static readonly Dictionary<string, int> sProducts = new Dictionary<string, int>();

		/// <summary>
		/// 支払い済みのプロダクト.
		/// </summary>
		private static readonly HashSet<string> sPaid = new HashSet<string>();

		/// <summary>
		/// 購入したかどうか.
		/// </summary>
		private static bool sIsPurchase;

		/// <summary>
		/// 購入を受け付けたフレーム. 次のフレームで答える.
		/// </summary>
		private static int sPurchasingFrame = -1;

		/// <summary>
		/// テストだけが呼ぶ：プロダクトを支払い済みにする.
		/// </summary>
		public static void Pay( string iProductID )
		{
			sPaid.Add( iProductID );
		}

		public static bool init( string iGameObjectName )
		{
			sGameObjectName = iGameObjectName;
			return true;
		}

		public static bool registerProductBegin()
		{
			sProducts.Clear();
			sIsRegistering = true;
			return true;
		}

		public static bool registerProduct( string iProductID, int iKind )
		{
			if( sIsRegistering )
			{
				sProducts[iProductID] = iKind;
			}
			return sIsRegistering;
		}

		public static bool registerProductEnd()
		{
			sIsRegistering = false;
			return true;
		}

		public static bool isPurchase()
		{
			return sIsPurchase;
		}

		public static bool isPurchasingProcess()
		{
			return sPurchasingFrame == Time.frameCount;
		}

		public static bool requestPurchase( string iProductID )
		{
			if( !sProducts.ContainsKey( iProductID ) )
			{
				return false;
			}
			bool isPaid = sPaid.Contains( iProductID );
			sPurchasingFrame = Time.frameCount;
			sIsPurchase |= isPaid;
			UnityPlayer.UnitySendMessage( sGameObjectName, isPaid ? "OnPurchaseSucceeded" : "OnPurchaseFailed", iProductID );
			return true;
		}

		public static bool restoreTransactions()
		{
			foreach( string productID in sPaid )
			{
				if( sProducts.TryGetValue( productID, out int kind ) && kind != CONSUMABLE )
				{
					UnityPlayer.UnitySendMessage( sGameObjectName, "OnPurchaseRestored", productID );
				}
			}
			UnityPlayer.UnitySendMessage( sGameObjectName, "OnRestoreTransactionSucceeded", "" );
			return true;
		}
	}
}
