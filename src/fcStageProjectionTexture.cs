/*
 * Cycles loaded textures through the global shader texture _AnimTexture at a fixed interval, and
 * scrolls a global projection origin along z. Callers run SetProjectionTextureInfo, which clears
 * earlier state, then LoadTexture, then Update each frame. All output goes to global shader
 * properties, so every material reading them sees the same frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcStageProjectionTexture
{
	int	_iCurrentProjectionTex = 0;
	float	_fTime = 0.0f;

	List< string > _listProjectionTextureName = new List< string >();
	List< Texture2D >	_listProjectionTexture = new List<Texture2D>();
	float _fProjectionChangeTime = 0.1f;
	Vector4 _vProjectionPos = Vector4.zero;

	public void Reset()
	{
		_listProjectionTextureName.Clear();
		_listProjectionTexture.Clear();

		_iCurrentProjectionTex = 0;
		_fProjectionChangeTime = 0.1f;
		_vProjectionPos = Vector3.zero;
	}

	public void SetProjectionTextureInfo( List< string > listTextureNames, float fChangeTime, float fScale, float fAlpha )
	{
		Reset();
		_listProjectionTextureName.AddRange( listTextureNames );

		_fProjectionChangeTime = fChangeTime;

		// Only x and y are given, so z and w of _Info are zero.
		Shader.SetGlobalVector( "_Info", new Vector4( fScale, fAlpha ) );
	}

	public void LoadTexture()
	{
		foreach( string var in _listProjectionTextureName )
		{
			Texture2D tex =  fcSingleton< fcResourceManager >.Instance.Load( var ) as Texture2D;

			// Names that fail to load are skipped, so there can be fewer frames than names.
			if( tex != null )
				_listProjectionTexture.Add( tex );
		}
	}

	public void UpdateMove( float fMoveDistance )
	{
		// 오프셋
		_vProjectionPos.z -= fMoveDistance;
		Shader.SetGlobalVector( "_OriginPos", _vProjectionPos );
	}


	public void Update()
	{
		if( _listProjectionTexture.Count == 0 )
			return;

		float fChangeTime = Time.time - _fTime;

		if( fChangeTime >= _fProjectionChangeTime )
		{
			_fTime = Time.time;
			Shader.SetGlobalTexture( "_AnimTexture", _listProjectionTexture[ _iCurrentProjectionTex ] );

			// With three textures the shown index runs 0, 1, 2, then wraps back to 0.
			_iCurrentProjectionTex++;
			if( _iCurrentProjectionTex >= _listProjectionTexture.Count )
				_iCurrentProjectionTex = 0;
		}
	}


}
