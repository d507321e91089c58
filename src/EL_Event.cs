using System;

/// <summary>
/// イベント.
/// </summary>
public class EL_Event
{
	/// <summary>
	/// ハンドラ.
	/// </summary>
	private Action mHandler;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="iHandler">デフォルトのハンドラ</param>
	public EL_Event( Action iHandler )
	{
		mHandler = iHandler;
	}

	/// <summary>
	/// ハンドラを追加する.
	/// </summary>
	public void Add( Action iHandler )
	{
		mHandler += iHandler;
	}

	/// <summary>
	/// ハンドラを削除する.
	/// </summary>
	public void Remove( Action iHandler )
	{
		mHandler -= iHandler;
	}

	/// <summary>
	/// ハンドラを全て呼ぶ.
	/// </summary>
	public void Invoke()
	{
		mHandler();
	}
}

/// <summary>
/// 引数付きのイベント.
/// </summary>
/// <typeparam name="T">引数の型</typeparam>
public class EL_Event<T>
{
	/// <summary>
	/// ハンドラ.
	/// </summary>
	private Action<T> mHandler;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="iHandler">デフォルトのハンドラ</param>
	public EL_Event( Action<T> iHandler )
	{
		mHandler = iHandler;
	}

	/// <summary>
	/// ハンドラを追加する.
	/// </summary>
	public void Add( Action<T> iHandler )
	{
		mHandler += iHandler;
	}

	/// <summary>
	/// ハンドラを削除する.
	/// </summary>
	public void Remove( Action<T> iHandler )
	{
		mHandler -= iHandler;
	}

	/// <summary>
	/// ハンドラを全て呼ぶ.
	/// </summary>
	/// <param name="iValue">引数</param>
	public void Invoke( T iValue )
	{
		mHandler( iValue );
	}
}
