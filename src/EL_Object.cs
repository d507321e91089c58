/*
 * Base component that declares Unity's message methods as empty protected virtual methods, so
 * subclasses add behaviour with override and may chain to base.
 */
using UnityEngine;

/// <summary>
/// オブジェクトのスーパークラス.
/// </summary>
public class EL_Object : MonoBehaviour
{
	/// <summary>
	/// Unity calls these methods by name regardless of their protected access.
	/// </summary>
	protected virtual void Awake()					{}
	protected virtual void Reset()					{}
	protected virtual void Start()					{}
	protected virtual void Update()					{}
	protected virtual void LateUpdate()				{}
	protected virtual void FixedUpdate()			{}
	protected virtual void OnTriggerEnter( Collider iTrigger )			{}
	protected virtual void OnTriggerStay( Collider iTrigger )			{}
	protected virtual void OnTriggerExit( Collider iTrigger )			{}
	protected virtual void OnCollisionEnter( Collision iCollision )		{}
	protected virtual void OnCollisionStay( Collision iCollision )		{}
	protected virtual void OnCollisionExit( Collision iCollision )		{}
	/// <summary>
	/// iLevel is the index of the scene that was loaded.
	/// </summary>
	protected virtual void OnLevelWasLoaded( int iLevel )				{}
	/// <summary>
	/// iIsPause is true when the application pauses and false when it resumes.
	/// </summary>
	protected virtual void OnApplicationPause( bool iIsPause )			{}
	protected virtual void OnApplicationFocus( bool iIsFocus )			{}
	protected virtual void OnApplicationQuit()		{}
	protected virtual void OnBecameVisible()		{}
	protected virtual void OnBecameInvisible()		{}
	protected virtual void OnEnable()				{}
	protected virtual void OnDisable()				{}
	protected virtual void OnDestroy()				{}
	protected virtual void OnPreCull()				{}
	protected virtual void OnPreRender()			{}
	protected virtual void OnPostRender()			{}
	protected virtual void OnRenderObject()			{}
	protected virtual void OnWillRenderObject()		{}
	protected virtual void OnGUI()					{}
	/// <summary>
	/// An override writes the processed image from iSource into iDestination; this empty body
	/// writes nothing.
	/// </summary>
	protected virtual void OnRenderImage( RenderTexture iSource, RenderTexture iDestination )	{}
	protected virtual void OnDrawGizmosSelected()	{}
	protected virtual void OnDrawGizmos()			{}
}
