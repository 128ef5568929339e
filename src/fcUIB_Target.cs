/*
 * Places a target marker that follows the selected character, set each frame 1.5 units above its
 * game object through the world-to-screen conversion.
 */
using UnityEngine;

[AddComponentMenu( "dorlaNix/UI/Battle/fcUIB_Target" )]
public class fcUIB_Target : MonoBehaviour 
{
	UISprite _target;

	fcCharacter _target_info = null;

	#region Awake
	void Awake()
	{
		fcGameObject.FindComponent<UISprite>( gameObject, "Sprite", ref _target, false );
	}
	#endregion

	//==========================================================================================
	#region Show
	public void Show( bool show, fcCharacter info )
	{
		// The character is stored even when show is false, but Update runs only while the object
		// is active.
		_target_info = info;
		gameObject.SetActive( show );
	}
	#endregion

	void Update()
	{
		// With nothing to follow, the marker keeps its last position.
		if( _target_info == null || _target_info.m_GameObject == null ) return;

		if( !_target_info.p_live )
		{
			// A dead target hides the marker. It stays hidden until Show activates it again, since
			// Update does not run on an inactive object.
			if( gameObject.activeSelf )
			{
				gameObject.SetActive( false );
			}

			return;
		}

		Vector3 v = new Vector3( _target_info.m_GameObject.transform.position.x, _target_info.m_GameObject.transform.position.y + 1.5f, _target_info.m_GameObject.transform.position.z );

		transform.position = fcSingleton<fcUIManager>.Instance.GetWP2SP( v );
	}
}
