/*
 * Instantiates a copy of the referenced Transform as a child of this object, by default during
 * Awake. It can override the copy's local position and rotation, drop the clone suffix from its
 * name, and give it this object's tag and layer.
 */
using UnityEngine;
using System;

/// <summary>
/// オブジェクトの結合クラス.
/// </summary>
[AddComponentMenu( "EL/Scripts/Object Linker" )]
public class EL_ObjectLinker : MonoBehaviour
{
	/// <summary>
	/// オプション.
	/// </summary>
	public enum Option
	{
		NONE,			// 何もしない
		COPY,			// 自身のタグ、レイヤーで生成したオブジェクトのルートのみ上書きする
		COPY_RECURSIVE,	// 自身のタグ、レイヤーで生成したオブジェクトの子を含めて上書する
	}

	/// <summary>
	/// 参照するオブジェクト.
	/// </summary>
	public Transform	Object;

	/// <summary>
	/// アタッチしているオブジェクトの名前を「（クローン）」を除去したものにするかどうか.
	/// </summary>
	public bool			RemoveClone;

	/// <summary>
	/// タグのオプション.
	/// </summary>
	public Option		TagOption;

	/// <summary>
	/// レイヤーのオプション.
	/// </summary>
	public Option		LayerOption;

	/// <summary>
	/// 位置を上書きするかどうか.
	/// </summary>
	public bool			OverridePosition;

	/// <summary>
	/// 位置.
	/// </summary>
	public Vector3		Position;

	/// <summary>
	/// 回転を上書きするかどうか.
	/// </summary>
	public bool			OverrideRotation;

	/// <summary>
	/// 回転.
	/// </summary>
	public Vector3		Rotation;

	/// <summary>
	/// Awake時に生成するかどうか.
	/// </summary>
	public bool CreateOnAwake = true;

	/// <summary>
	/// 生成する.
	/// </summary>
	/// <returns>生成したオブジェクト</returns>
	public Transform Create()
	{
		Transform	newObj	= null;
		// Without a referenced object, nothing is created and null is returned.
		if( Object == null )
		{
			return null;
		}

		newObj	= Instantiate( Object );

		// The parent is set first, so the local values below are taken relative to this object.
		newObj.parent				= transform;
		newObj.localPosition		= OverridePosition	? Position : Object.localPosition;
		// Rotation holds Euler angles in degrees.
		newObj.localRotation		= OverrideRotation	? Quaternion.Euler( Rotation ) : Object.localRotation;
		newObj.localScale			= Object.localScale;

		if( RemoveClone )
		{
			// Unity names instantiated copies with a "(Clone)" suffix; reusing the source name
			// removes it.
			newObj.name = Object.name;
		}

		string	tag					= gameObject.tag;
		int		layer				= gameObject.layer;

		// The result includes the new root itself and only active children, so COPY_RECURSIVE sets
		// the root again and skips inactive children.
		Transform[]	childs = newObj.GetComponentsInChildren<Transform>();

		if( TagOption == Option.COPY || TagOption == Option.COPY_RECURSIVE )
		{
			newObj.gameObject.tag = tag;
		}
		if( LayerOption == Option.COPY || LayerOption == Option.COPY_RECURSIVE )
		{
			newObj.gameObject.layer = layer;
		}

		if( childs != null )
		{
			for( int i = 0 ; i < childs.Length ; ++i )
			{
				if( TagOption == Option.COPY_RECURSIVE )
				{
					childs[i].gameObject.tag = tag;
				}
				if( LayerOption == Option.COPY_RECURSIVE )
				{
					childs[i].gameObject.layer = layer;
				}
			}
		}
		return newObj;
	}

	/// <summary>
	/// Awake.
	/// </summary>
	private void Awake()
	{
		if( CreateOnAwake )
		{
			Create();
		}
	}
}
