using UnityEngine;

/// <summary>
/// 購入マネージャー.
/// </summary>
public class EL_PurchaseManager : EL_Singleton<EL_PurchaseManager>
{
	/// <summary>
	/// 購入完了イベント.
	/// </summary>
	public static EL_Event< string >	PurchaseSucceededEvent = new EL_Event< string >( delegate( string iProductID ) {} );

	/// <summary>
	/// 購入キャンセルイベント.
	/// </summary>
	public static EL_Event< string >	PurchaseCancelledEvent = new EL_Event< string >( delegate( string iProductID ) {} );

	/// <summary>
	/// 購入払い戻しイベント.
	/// </summary>
	public static EL_Event< string >	PurchaseRefundedEvent = new EL_Event< string >( delegate( string iProductID ) {} );

	/// <summary>
	/// 購入失敗イベント.
	/// </summary>
	public static EL_Event< string >	PurchaseFailedEvent = new EL_Event< string >( delegate( string iProductID ) {} );

	/// <summary>
	/// 購入リストア完了イベント.
	/// </summary>
	public static EL_Event< string >	PurchaseRestoredEvent = new EL_Event< string >( delegate( string iProductID ) {} );

	/// <summary>
	/// 購入回復成功イベント.
	/// </summary>
	public static EL_Event RestoreTransactionSucceededEvent = new EL_Event( delegate() {} );

	/// <summary>
	/// 購入回復失敗イベント.
	/// </summary>
	public static EL_Event RestoreTransactionFailedEvent = new EL_Event( delegate() {} );

	/// <summary>
	/// 購入を使うかどうか.
	/// </summary>
	private static bool				sIs = false;

	/// <summary>
	/// プラットフォーム別の購入.
	/// </summary>
	private static EL_IPurchase		sPurchase = null;

	/// <summary>
	/// 使用するかどうかを設定する.
	/// </summary>
	/// <param name="iEnable">使用するかどうか</param>
	public static void SetEnable( bool iEnable )
	{
		// This only sets the flag. Without the backend from Initialize, Is stays false.
		sIs = iEnable;
	}

	/// <summary>
	/// 使用しているかどうか.
	/// </summary>
	public static bool Is()
	{
		// Both the flag and the backend are required, and every purchase call below returns false
		// otherwise.
		return sIs && sPurchase != null;
	}

	/// <summary>
	/// プロダクト登録開始.
	/// </summary>
	public static bool RegisterProductBegin()
	{
		// Registration checks only for the backend, not the enable flag, so products can be
		// registered while purchasing is disabled.
		return sPurchase != null ? sPurchase.RegisterProductBegin() : false;
	}

	/// <summary>
	/// プロダクト登録終了.
	/// </summary>
	public static bool RegisterProductEnd()
	{
		return sPurchase != null ? sPurchase.RegisterProductEnd() : false;
	}

	/// <summary>
	/// プロダクト登録：消費型.<br>
	/// ゲーム内通貨のように複数回購入されるもの。<br>
	/// </summary>
	/// <param name="iProductID">プロダクトID</param>
	public static bool RegisterProduct_Consumable( string iProductID )
	{
		return sPurchase != null ? sPurchase.RegisterProduct_Consumable( iProductID ) : false;
	}

	/// <summary>
	/// プロダクト登録：非消費型.<br>
	/// コンテンツの開放など一度購入したら消費されないもの。<br>
	/// また、Appleは非消費型とするとリストア処理を実装しなければならないため、自動更新購読型とすることを推奨している。<br>
	/// </summary>
	/// <param name="iProductID">プロダクトID</param>
	public static bool RegisterProduct_NonConsumable( string iProductID )
	{
		return sPurchase != null ? sPurchase.RegisterProduct_NonConsumable( iProductID ) : false;
	}

	/// <summary>
	/// プロダクト登録：購読型.<br>
	/// 定額課金（月額制）の課金システム。<br>
	/// 一定期間に自動で課金され、コンテンツは継続して開放され続ける。<br>
	/// </summary>
	/// <param name="iProductID">プロダクトID</param>
	public static bool RegisterProduct_Subscription( string iProductID )
	{
		return sPurchase != null ? sPurchase.RegisterProduct_Subscription( iProductID ) : false;
	}

	/// <summary>
	/// 購入しているかどうか.
	/// </summary>
	public static bool IsPurchase()
	{
		// False here can mean purchasing is disabled, not only that nothing was purchased.
		return Is() ? sPurchase.IsPurchase() : false;
	}

	/// <summary>
	/// 購入処理中かどうか.
	/// </summary>
	public static bool IsPurchasingProcess()
	{
		return Is() ? sPurchase.IsPurchasingProcess() : false;
	}

	/// <summary>
	/// 購入を依頼.
	/// </summary>
	/// <param name="iProductID">プロダクトID</param>
	public static bool RequestPurchase( string iProductID )
	{
		return Is() ? sPurchase.RequestPurchase( iProductID ) : false;
	}

	/// <summary>
	/// 購入のリストア.
	/// </summary>
	public static bool RestoreTransactions()
	{
		return Is() ? sPurchase.RestoreTransactions() : false;
	}

	protected override void Initialize()
	{
		// The Android backend is added on every platform, as a component on the singleton's own
		// GameObject.
		sPurchase = gameObject.AddComponent<EL_Purchase_Android>();
	}
}
