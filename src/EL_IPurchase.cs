/// <summary>
/// プラットフォーム別の購入のインターフェース.
/// </summary>
public interface EL_IPurchase
{
	/// <summary>
	/// プロダクト登録開始.
	/// </summary>
	bool RegisterProductBegin();

	/// <summary>
	/// プロダクト登録終了.
	/// </summary>
	bool RegisterProductEnd();

	/// <summary>
	/// プロダクト登録：消費型.
	/// </summary>
	bool RegisterProduct_Consumable( string iProductID );

	/// <summary>
	/// プロダクト登録：非消費型.
	/// </summary>
	bool RegisterProduct_NonConsumable( string iProductID );

	/// <summary>
	/// プロダクト登録：購読型.
	/// </summary>
	bool RegisterProduct_Subscription( string iProductID );

	/// <summary>
	/// 購入しているかどうか.
	/// </summary>
	bool IsPurchase();

	/// <summary>
	/// 購入処理中かどうか.
	/// </summary>
	bool IsPurchasingProcess();

	/// <summary>
	/// 購入を依頼.
	/// </summary>
	bool RequestPurchase( string iProductID );

	/// <summary>
	/// 購入のリストア.
	/// </summary>
	bool RestoreTransactions();
}
