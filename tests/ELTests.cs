using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// ライブラリの各機能のテスト. 状態は静的なので一つずつ走り、作ったゲームオブジェクトは破棄する.
/// </summary>
public class ELTests : System.IDisposable
{
	/// <summary>
	/// テストが作ったゲームオブジェクト.
	/// </summary>
	private readonly List<GameObject> mObjects = new List<GameObject>();

	/// <summary>
	/// ゲームオブジェクトを作る.
	/// </summary>
	private GameObject Create( string iName )
	{
		var gameObject = new GameObject( iName );
		mObjects.Add( gameObject );
		return gameObject;
	}

	/// <summary>
	/// プレハブを複製する. シーンの読み込みと同じく、設定は Awake の前に入る.
	/// </summary>
	private T Spawn<T>( GameObject iPrefab ) where T : Component
	{
		// Instantiate copies the prefab's field values before calling Awake on the clone's
		// behaviours, so settings made on the prefab after its own AddComponent reach the clone's
		// Awake.
		var clone = Object.Instantiate( iPrefab );
		mObjects.Add( clone );
		return clone.GetComponent<T>();
	}

	/// <summary>
	/// タッチ.
	/// </summary>
	private static Touch Finger( int iFingerID, TouchPhase iPhase, float iX )
	{
		return new Touch { fingerId = iFingerID, phase = iPhase, position = new Vector2( iX, 0.0f ) };
	}

	/// <summary>
	/// タッチを入れて1フレームを進める.
	/// </summary>
	private static void Frame( params Touch[] iTouches )
	{
		Input.SetTouches( iTouches );
		MonoBehaviour.RunFrame();
	}

	public void Dispose()
	{
		// Input keeps its touches in a static array, so clearing it stops one test's fingers from
		// being seen by the next.
		Input.SetTouches();
		foreach( var gameObject in mObjects )
		{
			// Destroy calls OnDestroy on every behaviour in the hierarchy and removes each one
			// from the frame list, so later RunFrame calls no longer update them.
			Object.Destroy( gameObject );
		}
	}

	[Fact]
	public void InputManagerFollowsFingersOverFrames()
	{
		Create( "Input" ).AddComponent<EL_InputManager>();
		EL_InputManager.Touch touch;
		var phases = new List<TouchPhase>();
		foreach( var finger in new[] { Finger( 0, TouchPhase.Began, 0 ), Finger( 0, TouchPhase.Moved, 5 ), Finger( 0, TouchPhase.Moved, 5 ), Finger( 0, TouchPhase.Ended, 5 ) } )
		{
			Frame( finger );
			Assert.True( EL_InputManager.GetTouch( out touch ) );
			phases.Add( touch.Phase );
		}
		// The third frame reports Moved but stays at x 5, and the expected list shows it read back
		// as Stationary.
		Assert.Equal( new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Stationary, TouchPhase.Ended }, phases );
		// Finger 0 ended in the previous frame, so an empty frame leaves no touch, and GetTouch
		// then returns false.
		Frame();
		Assert.Equal( 0, EL_InputManager.GetTouchCount() );
		Assert.False( EL_InputManager.GetTouch( out touch ) );

		Frame( Finger( 1, TouchPhase.Began, 0 ), Finger( 2, TouchPhase.Began, 100 ) );
		Frame( Finger( 1, TouchPhase.Moved, 10 ), Finger( 2, TouchPhase.Moved, 90 ) );
		Assert.Equal( 2, EL_InputManager.GetTouchCount() );
		// Index 1 follows the order the touches were given, so it is finger 2, which moved from
		// 100 to 90 and gives a delta of (-10, 0).
		Assert.True( EL_InputManager.GetTouch( out touch, 1 ) );
		Assert.Equal( 2, touch.FingerID );
		Assert.Equal( new Vector2( -10, 0 ), touch.DeltaPosition );
		// The lookup here is by finger ID, not by index, so it finds finger 1 at x 10.
		Assert.True( EL_InputManager.GetTouchFromFingerID( out touch, 1 ) );
		Assert.Equal( new Vector2( 10, 0 ), touch.Position );

		// 終わらずに消えた指は1フレームだけ終わりとして残る.
		Frame( Finger( 2, TouchPhase.Moved, 90 ) );
		Assert.True( EL_InputManager.GetTouchFromFingerID( out touch, 1 ) );
		Assert.Equal( TouchPhase.Ended, touch.Phase );
		// A second frame without finger 1 drops it entirely, leaving only finger 2.
		Frame( Finger( 2, TouchPhase.Moved, 90 ) );
		Assert.False( EL_InputManager.GetTouchFromFingerID( out touch, 1 ) );
		Assert.Equal( 1, EL_InputManager.GetTouchCount() );
	}

	[Fact]
	public void PinchScaleFollowsTwoFingers()
	{
		var pinch = Create( "Pinch" ).AddComponent<EL_PinchScale>();
		Frame( Finger( 0, TouchPhase.Began, 0 ), Finger( 1, TouchPhase.Began, 10 ) );
		// The first two-finger frame only sets the starting distance of 10, so the scale stays 1.
		Assert.Equal( 1.0f, pinch.transform.localScale.x );
		Frame( Finger( 0, TouchPhase.Moved, 0 ), Finger( 1, TouchPhase.Moved, 20 ) );
		Assert.Equal( 1.8f, pinch.transform.localScale.y, 4 );
		for( int frame = 0; frame < 20; ++frame )
		{
			Frame( Finger( 0, TouchPhase.Moved, 0 ), Finger( 1, TouchPhase.Moved, 1000 + frame * 100 ) );
		}
		// Twenty frames with the gap growing from 1000 to 2900 leave every axis at 10, which the
		// SetScale test below treats as the upper limit.
		Assert.Equal( 10.0f, pinch.transform.localScale.z, 4 );

		// 一本指では変わらず、SetScale は範囲に収め、Stop はそこで止める.
		Frame( Finger( 0, TouchPhase.Moved, 0 ) );
		Frame( Finger( 0, TouchPhase.Moved, 500 ) );
		// One finger alone gives no distance, so moving it from 0 to 500 leaves the scale at 10.
		Assert.Equal( 10.0f, pinch.transform.localScale.x, 4 );
		pinch.SetScale( -5.0f );
		Frame();
		// 2.8 equals 10 + (1 − 10) × 0.8, and the earlier 1.8 equals 1 + (2 − 1) × 0.8; both fit
		// one step of EL_Utility.RateMoveValue at rate 0.8 toward a target clamped to 1 through
		// 10.
		Assert.Equal( 2.8f, pinch.transform.localScale.x, 4 );
		pinch.Stop();
		Frame();
		Assert.Equal( 2.8f, pinch.transform.localScale.x, 4 );

		pinch.IsY = false;
		pinch.SetScale( 50.0f );
		Frame();
		Assert.Equal( 2.8f, pinch.transform.localScale.y, 4 );
		// With IsY false, y keeps 2.8, while z takes the step toward 50 clamped to 10: 2.8 + (10 −
		// 2.8) × 0.8 = 8.56.
		Assert.Equal( 8.56f, pinch.transform.localScale.z, 4 );
	}

	[Fact]
	public void MaterialBindersShareAndUnloadTheirMaterial()
	{
		GameObject prefab = Create( "Board" );
		prefab.AddComponent<Renderer>();
		var prefabBinder = prefab.AddComponent<EL_MaterialBinder>();
		prefabBinder.MaterialPath = "Blank";
		// The first clone is spawned before IsShared is set to false on the prefab, so only the
		// second clone gets its own material.
		var shared = Spawn<EL_MaterialBinder>( prefab );
		prefabBinder.IsShared = false;
		var own = Spawn<EL_MaterialBinder>( prefab );
		Material material = shared.GetComponent<Renderer>().sharedMaterial;
		Assert.Equal( "Blank", material.name );
		// Renderer.material copies the shared material unless that same instance was last assigned
		// through the material setter, so Assert.Same holds only if the non-shared binder assigned
		// it that way.
		Assert.Same( material, own.GetComponent<Renderer>().material );

		Object.Destroy( shared.gameObject );
		// Destroy runs the binder's OnDestroy at once, and the asserted null sharedMaterial shows
		// that the binder lets go of the material there.
		Assert.Null( shared.GetComponent<Renderer>().sharedMaterial );
		var third = Spawn<EL_MaterialBinder>( prefab );
		Assert.Same( material, third.GetMaterial() );
		Object.Destroy( own.gameObject );
		Object.Destroy( third.gameObject );
		// Once every binder holding the material has been destroyed, a new spawn gets a different
		// Material instance.
		Assert.NotSame( material, Spawn<EL_MaterialBinder>( prefab ).GetMaterial() );

		prefabBinder.MaterialPath = "Missing";
		Assert.Null( Spawn<EL_MaterialBinder>( prefab ).GetComponent<Renderer>().sharedMaterial );
	}

	[Fact]
	public void ObjectLinkerCreatesTheLinkedObjectUnderItself()
	{
		GameObject model = Create( "Model" );
		model.transform.localPosition = new Vector3( 1, 2, 3 );
		new GameObject( "Part" ).transform.parent = model.transform;
		GameObject prefab = Create( "Linker" );
		prefab.tag = "Player";
		prefab.layer = 5;
		var linker = prefab.AddComponent<EL_ObjectLinker>();
		linker.Object = model.transform;
		linker.TagOption = EL_ObjectLinker.Option.COPY;
		linker.LayerOption = EL_ObjectLinker.Option.COPY_RECURSIVE;

		// GetComponentsInChildren lists the object itself first and then its children depth-first,
		// so index 0 is the spawned linker, 1 is the linked model and 2 is its Part child.
		Transform[] linked = Spawn<EL_ObjectLinker>( prefab ).GetComponentsInChildren<Transform>();
		Assert.Equal( "Model(Clone)", linked[1].name );
		Assert.Equal( new Vector3( 1, 2, 3 ), linked[1].localPosition );
		Assert.Equal( Quaternion.identity, linked[1].localRotation );
		// COPY gives the prefab's tag to the linked object only, while COPY_RECURSIVE below gives
		// it to Part as well.
		Assert.Equal( new[] { "Player", "Untagged" }, new[] { linked[1].gameObject.tag, linked[2].gameObject.tag } );
		Assert.Equal( new[] { 5, 5 }, new[] { linked[1].gameObject.layer, linked[2].gameObject.layer } );

		linker.RemoveClone = true;
		linker.OverridePosition = true;
		linker.Position = new Vector3( 4, 5, 6 );
		linker.OverrideRotation = true;
		linker.Rotation = new Vector3( 0, 90, 0 );
		linker.TagOption = EL_ObjectLinker.Option.COPY_RECURSIVE;
		linker.LayerOption = EL_ObjectLinker.Option.NONE;
		linked = Spawn<EL_ObjectLinker>( prefab ).GetComponentsInChildren<Transform>();
		Assert.Equal( "Model", linked[1].name );
		Assert.Equal( new Vector3( 4, 5, 6 ), linked[1].localPosition );
		// Quaternion.Euler with y = 90 uses half = 90 × π / 360 = π / 4, so the y component is
		// sin(π/4) ≈ 0.7071.
		Assert.Equal( 0.7071f, linked[1].localRotation.y, 4 );
		Assert.Equal( new[] { "Player", "Player" }, new[] { linked[1].gameObject.tag, linked[2].gameObject.tag } );
		// With LayerOption NONE the layers keep their default of 0 rather than the prefab's 5.
		Assert.Equal( new[] { 0, 0 }, new[] { linked[1].gameObject.layer, linked[2].gameObject.layer } );
	}

	[Fact]
	public void ObjectPoolsGenerateAndClearTheirOwnObjects()
	{
		Transform pool = Create( "Pool" ).AddComponent<EL_ObjectPool<int>>().transform;
		// EL_ObjectPool<int> and EL_ObjectPool<string> are distinct generic types with separate
		// static state, so their counts and Clear calls do not affect each other.
		Create( "OtherPool" ).AddComponent<EL_ObjectPool<string>>();
		GameObject bullet = Create( "Bullet" );
		GameObject first = EL_ObjectPool<int>.Generate( bullet, new Vector3( 1, 0, 0 ), Quaternion.identity );
		EL_ObjectPool<int>.Generate( bullet, new Vector3( 2, 0, 0 ), Quaternion.identity );
		EL_ObjectPool<string>.Generate( bullet, new Vector3( 3, 0, 0 ), Quaternion.identity );
		Assert.Same( pool, first.transform.parent );
		Assert.Equal( new Vector3( 1, 0, 0 ), first.transform.localPosition );
		Assert.Equal( 2, EL_ObjectPool<int>.GetCount() );
		Assert.Equal( 1, EL_ObjectPool<string>.GetCount() );

		EL_ObjectPool<int>.Clear();
		Assert.Equal( 0, EL_ObjectPool<int>.GetCount() );
		Assert.Equal( 1, EL_ObjectPool<string>.GetCount() );
	}

	[Fact]
	public void JSONParametersReadEachType()
	{
		var parameters = new EL_JSONParameters();
		parameters.SetParameters( "{ \"count\": 3, \"big\": 5000000000, \"on\": true, \"name\": \"el\", \"list\": [ 1, 2.5 ] }" );
		Assert.True( parameters.Is( "count" ) );
		Assert.False( parameters.Is( "missing" ) );
		Assert.Equal( 3, parameters.GetInt( "count" ) );
		Assert.Equal( 5000000000L, parameters.GetLong( "big" ) );
		Assert.True( parameters.GetBool( "on" ) );
		Assert.Equal( "el", parameters.GetString( "name" ) );
		// The list reads back its whole number as a long (1L) and its fraction as a double.
		Assert.Equal( new List<object> { 1L, 2.5 }, parameters.Get( "list" ) );
	}

	[Fact]
	public void JNIHelpersMakeSignaturesAndParameters()
	{
		Assert.Equal( "Ljava/lang/Object;", EL_JNISignature.Class( "java/lang/Object" ) );
		// A signature is the argument codes in parentheses followed by the return code: String is
		// Ljava/lang/String;, a long array is [J and bool is Z.
		Assert.Equal( "(Ljava/lang/String;[J)Z", EL_JNISignature.Function( EL_JNISignature.BOOL, EL_JNISignature.STRING, EL_JNISignature.Array( EL_JNISignature.LONG ) ) );
		Assert.Equal( "()V", EL_JNISignature.Function( EL_JNISignature.VOID ) );
		Assert.Equal( "com/el/Purchase", EL_JNIUtility.CombinePackage( "com/el", "Purchase" ) );

		// Each argument fills the jvalue field for its type: bool z, byte b, char c, short s, int
		// i, long j, float f, double d; the string becomes a non-zero handle in l, and an IntPtr
		// is stored in l as it is.
		jvalue[] values = EL_JNIUtility.MakeParams( true, ( byte )1, 'c', ( short )2, 3, 4L, 5.0f, 6.0, "text", new System.IntPtr( 7 ) );
		Assert.True( values[0].z );
		Assert.Equal( new object[] { ( byte )1, 'c', ( short )2, 3, 4L, 5.0f, 6.0 }, new object[] { values[1].b, values[2].c, values[3].s, values[4].i, values[5].j, values[6].f, values[7].d } );
		Assert.NotEqual( System.IntPtr.Zero, values[8].l );
		Assert.Equal( new System.IntPtr( 7 ), values[9].l );

		TextWriter standardError = System.Console.Error;
		var error = new StringWriter();
		System.Console.SetError( error );
		Assert.Equal( System.IntPtr.Zero, EL_JNIUtility.GetClass( "com/el/Missing" ) );
		// Standard error is restored before the captured text is checked.
		System.Console.SetError( standardError );
		Assert.Contains( "\"com/el/Missing\" is not found", error.ToString() );
	}

	[Fact]
	public void PurchaseManagerAnswersOnlyWhatTheBillingSays()
	{
		Create( "PurchaseManager" ).AddComponent<EL_PurchaseManager>();
		Assert.False( EL_PurchaseManager.Is() );
		// Before SetEnable(true) the manager reports itself off and refuses purchases.
		Assert.False( EL_PurchaseManager.RequestPurchase( "coin" ) );
		EL_PurchaseManager.SetEnable( true );
		Assert.True( EL_PurchaseManager.Is() );
		Assert.True( EL_PurchaseManager.RegisterProductBegin() );
		Assert.True( EL_PurchaseManager.RegisterProduct_Consumable( "coin" ) );
		Assert.True( EL_PurchaseManager.RegisterProduct_NonConsumable( "stage" ) );
		Assert.True( EL_PurchaseManager.RegisterProductEnd() );

		var events = new List<string>();
		System.Action<string> failed = iProductID => events.Add( "failed " + iProductID );
		System.Action<string> succeeded = iProductID => events.Add( "succeeded " + iProductID );
		System.Action<string> restored = iProductID => events.Add( "restored " + iProductID );
		System.Action restoreSucceeded = () => events.Add( "restore succeeded" );
		EL_PurchaseManager.PurchaseFailedEvent.Add( failed );
		EL_PurchaseManager.PurchaseSucceededEvent.Add( succeeded );
		EL_PurchaseManager.PurchaseRestoredEvent.Add( restored );
		EL_PurchaseManager.RestoreTransactionSucceededEvent.Add( restoreSucceeded );

		Assert.True( EL_PurchaseManager.RequestPurchase( "coin" ) );
		Assert.True( EL_PurchaseManager.IsPurchasingProcess() );
		Assert.Empty( events );
		Frame();
		Assert.False( EL_PurchaseManager.IsPurchasingProcess() );
		// Coin was never paid, so the answer delivered by this frame is a failure and IsPurchase
		// stays false.
		Assert.False( EL_PurchaseManager.IsPurchase() );
		// Gem was never registered, so the request is refused at once.
		Assert.False( EL_PurchaseManager.RequestPurchase( "gem" ) );

		com.el.purchase.Purchase.Pay( "stage" );
		Assert.True( EL_PurchaseManager.RequestPurchase( "stage" ) );
		Frame();
		Assert.True( EL_PurchaseManager.IsPurchase() );
		// Restoring reports only paid products registered as non-consumable, here stage, followed
		// by the restore-succeeded message.
		Assert.True( EL_PurchaseManager.RestoreTransactions() );
		Frame();
		Assert.Equal( new[] { "failed coin", "succeeded stage", "restored stage", "restore succeeded" }, events );

		// The events and the enable flag are static, so the handlers are removed and purchasing is
		// turned off to keep them from leaking into other tests.
		EL_PurchaseManager.PurchaseFailedEvent.Remove( failed );
		EL_PurchaseManager.PurchaseSucceededEvent.Remove( succeeded );
		EL_PurchaseManager.PurchaseRestoredEvent.Remove( restored );
		EL_PurchaseManager.RestoreTransactionSucceededEvent.Remove( restoreSucceeded );
		EL_PurchaseManager.SetEnable( false );
	}
}
