/*
 * Runs the library without an engine: builds the game objects, reads run settings from a JSON
 * string, feeds two simulated fingers for a set number of frames and prints what the input manager
 * and pinch component report. It then prints results from the pool, the linker clone and the
 * board's material, and finally registers a consumable and requests its purchase.
 */
using UnityEngine;

/// <summary>
/// 例. エンジンの役(ゲームオブジェクトを作り、フレームを回す)だけを行い、各コンポーネントが計算したものを表示する.
/// </summary>
public static class Program
{
	/// <summary>
	/// タッチ.
	/// </summary>
	private static Touch Finger( int iFingerID, TouchPhase iPhase, float iX )
	{
		return new Touch { fingerId = iFingerID, phase = iPhase, position = new Vector2( iX, 0.0f ) };
	}

	public static void Main()
	{
		var parameters = new EL_JSONParameters();
		parameters.SetParameters( "{ \"frames\": 5, \"spread\": 20, \"product\": \"coin\" }" );

		new GameObject( "InputManager" ).AddComponent<EL_InputManager>();
		var pinch = new GameObject( "Pinch" ).AddComponent<EL_PinchScale>();
		new GameObject( "Pool" ).AddComponent<EL_ObjectPool<GameObject>>();
		new GameObject( "PurchaseManager" ).AddComponent<EL_PurchaseManager>();

		// プレハブ: 設定が Awake の前に入るように複製する.
		var model = new GameObject( "Model" );
		var linkerPrefab = new GameObject( "Linker" );
		linkerPrefab.AddComponent<EL_ObjectLinker>().Object = model.transform;
		var linker = Object.Instantiate( linkerPrefab );
		var boardPrefab = new GameObject( "Board" );
		boardPrefab.AddComponent<Renderer>();
		boardPrefab.AddComponent<EL_MaterialBinder>().MaterialPath = "Blank";
		var board = Object.Instantiate( boardPrefab );

		// The JSON gives frames = 5, so the loop runs frames 0 to 4.
		for( int frame = 0; frame < parameters.GetInt( "frames" ); ++frame )
		{
			TouchPhase phase = frame == 0 ? TouchPhase.Began : TouchPhase.Moved;
			// Finger 1's x is 100 + frame × spread, so a spread of 20 gives 100, 120, 140, 160 and
			// 180 while finger 0 stays at 0, and the fingers move apart each frame.
			Input.SetTouches( Finger( 0, phase, 0.0f ), Finger( 1, phase, 100.0f + frame * parameters.GetInt( "spread" ) ) );
			// RunFrame delivers queued messages and then calls Update on every live behaviour, so
			// this frame's components see the touches just set.
			MonoBehaviour.RunFrame();
			EL_InputManager.Touch touch;
			EL_InputManager.GetTouch( out touch, 1 );
			System.Console.WriteLine( "frame {0}: {1} touches, finger {2} {3} at x {4}, pinch scale {5:0.###}", frame, EL_InputManager.GetTouchCount(), touch.FingerID, touch.Phase, touch.Position.x, pinch.transform.localScale.x );
		}

		EL_ObjectPool<GameObject>.Generate( model, new Vector3( 0.0f, 1.0f, 0.0f ), Quaternion.identity );
		System.Console.WriteLine( "pool: {0} objects; linker: {1} child; board material: {2}", EL_ObjectPool<GameObject>.GetCount(), linker.transform.childCount, board.GetComponent<EL_MaterialBinder>().GetMaterial().name );

		string product = parameters.GetString( "product" );
		EL_PurchaseManager.PurchaseFailedEvent.Add( delegate( string iProductID ) { System.Console.WriteLine( "purchase of {0} failed (not paid)", iProductID ); } );
		EL_PurchaseManager.SetEnable( true );
		EL_PurchaseManager.RegisterProductBegin();
		EL_PurchaseManager.RegisterProduct_Consumable( product );
		EL_PurchaseManager.RegisterProductEnd();
		System.Console.WriteLine( "purchase {0} requested: {1}", product, EL_PurchaseManager.RequestPurchase( product ) );
		Input.SetTouches();
		// The purchase answer is queued by UnityPlayer.UnitySendMessage and only delivered on the
		// next RunFrame, so this last frame with no touches is what lets the failed handler print.
		MonoBehaviour.RunFrame();
	}
}
