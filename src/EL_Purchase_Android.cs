using UnityEngine;
using System;

/// <summary>
/// Androidの購入. JNIでAndroidの課金プラグインのJavaのクラスを呼ぶ.
/// </summary>
public class EL_Purchase_Android : MonoBehaviour, EL_IPurchase
{
	/// <summary>
	/// Javaのパッケージ.
	/// </summary>
	private const string PACKAGE				= "com/el/purchase";

	/// <summary>
	/// Javaのクラス名.
	/// </summary>
	private const string CLASS_NAME				= "Purchase";

	/// <summary>
	/// プロダクトの種類：消費型.
	/// </summary>
	private const int PRODUCT_CONSUMABLE		= 0;

	/// <summary>
	/// プロダクトの種類：非消費型.
	/// </summary>
	private const int PRODUCT_NON_CONSUMABLE	= 1;

	/// <summary>
	/// プロダクトの種類：購読型.
	/// </summary>
	private const int PRODUCT_SUBSCRIPTION		= 2;

	/// <summary>
	/// Javaのクラス.
	/// </summary>
	private IntPtr mClass;

	/// <summary>
	/// Javaの真偽値を返す静的メソッドを呼ぶ.
	/// </summary>
	/// <param name="iMethod">メソッド名</param>
	/// <param name="iParams">引数</param>
	/// <param name="iArguments">引数のシグネチャ</param>
	/// <returns>結果. クラスが無ければfalse</returns>
	private bool Call( string iMethod, jvalue[] iParams, params string[] iArguments )
	{
		if( mClass == IntPtr.Zero )
		{
			return false;
		}

		IntPtr method = AndroidJNI.GetStaticMethodID( mClass, iMethod, EL_JNISignature.Function( EL_JNISignature.BOOL, iArguments ) );
		return AndroidJNI.CallStaticBooleanMethod( mClass, method, iParams );
	}

	/// <summary>
	/// プロダクト登録.
	/// </summary>
	/// <param name="iProductID">プロダクトID</param>
	/// <param name="iKind">プロダクトの種類</param>
	private bool RegisterProduct( string iProductID, int iKind )
	{
		return Call( "registerProduct", EL_JNIUtility.MakeParams( iProductID, iKind ), EL_JNISignature.STRING, EL_JNISignature.INT );
	}

	/// <summary>
	/// プロダクト登録開始.
	/// </summary>
	public bool RegisterProductBegin()
	{
		return Call( "registerProductBegin", EL_JNIUtility.NO_PARAMS );
	}

	/// <summary>
	/// プロダクト登録終了.
	/// </summary>
	public bool RegisterProductEnd()
	{
		return Call( "registerProductEnd", EL_JNIUtility.NO_PARAMS );
	}

	/// <summary>
	/// プロダクト登録：消費型.
	/// </summary>
	public bool RegisterProduct_Consumable( string iProductID )
	{
		return RegisterProduct( iProductID, PRODUCT_CONSUMABLE );
	}

	/// <summary>
	/// プロダクト登録：非消費型.
	/// </summary>
	public bool RegisterProduct_NonConsumable( string iProductID )
	{
		return RegisterProduct( iProductID, PRODUCT_NON_CONSUMABLE );
	}

	/// <summary>
	/// プロダクト登録：購読型.
	/// </summary>
	public bool RegisterProduct_Subscription( string iProductID )
	{
		return RegisterProduct( iProductID, PRODUCT_SUBSCRIPTION );
	}

	/// <summary>
	/// 購入しているかどうか.
	/// </summary>
	public bool IsPurchase()
	{
		return Call( "isPurchase", EL_JNIUtility.NO_PARAMS );
	}

	/// <summary>
	/// 購入処理中かどうか.
	/// </summary>
	public bool IsPurchasingProcess()
	{
		return Call( "isPurchasingProcess", EL_JNIUtility.NO_PARAMS );
	}

	/// <summary>
	/// 購入を依頼.
	/// </summary>
	public bool RequestPurchase( string iProductID )
	{
		return Call( "requestPurchase", EL_JNIUtility.MakeParams( iProductID ), EL_JNISignature.STRING );
	}

	/// <summary>
	/// 購入のリストア.
	/// </summary>
	public bool RestoreTransactions()
	{
		return Call( "restoreTransactions", EL_JNIUtility.NO_PARAMS );
	}

	/// <summary>
	/// Awake. Javaのクラスを探し、答えを受けるゲームオブジェクトの名前を渡す.
	/// </summary>
	private void Awake()
	{
		mClass = EL_JNIUtility.GetClass( EL_JNIUtility.CombinePackage( PACKAGE, CLASS_NAME ) );
		Call( "init", EL_JNIUtility.MakeParams( gameObject.name ), EL_JNISignature.STRING );
	}

	/// <summary>
	/// 購入完了(Javaから).
	/// </summary>
	private void OnPurchaseSucceeded( string iProductID )
	{
		EL_PurchaseManager.PurchaseSucceededEvent.Invoke( iProductID );
	}

	/// <summary>
	/// 購入キャンセル(Javaから).
	/// </summary>
	private void OnPurchaseCancelled( string iProductID )
	{
		EL_PurchaseManager.PurchaseCancelledEvent.Invoke( iProductID );
	}

	/// <summary>
	/// 購入払い戻し(Javaから).
	/// </summary>
	private void OnPurchaseRefunded( string iProductID )
	{
		EL_PurchaseManager.PurchaseRefundedEvent.Invoke( iProductID );
	}

	/// <summary>
	/// 購入失敗(Javaから).
	/// </summary>
	private void OnPurchaseFailed( string iProductID )
	{
		EL_PurchaseManager.PurchaseFailedEvent.Invoke( iProductID );
	}

	/// <summary>
	/// 購入リストア完了(Javaから).
	/// </summary>
	private void OnPurchaseRestored( string iProductID )
	{
		EL_PurchaseManager.PurchaseRestoredEvent.Invoke( iProductID );
	}

	/// <summary>
	/// 購入回復成功(Javaから).
	/// </summary>
	private void OnRestoreTransactionSucceeded( string iMessage )
	{
		EL_PurchaseManager.RestoreTransactionSucceededEvent.Invoke();
	}

	/// <summary>
	/// 購入回復失敗(Javaから).
	/// </summary>
	private void OnRestoreTransactionFailed( string iMessage )
	{
		EL_PurchaseManager.RestoreTransactionFailedEvent.Invoke();
	}
}
