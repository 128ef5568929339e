/*
 * Boss cut-scene overlay. Awake hides the boss banner, the skip button and its label, and starts
 * the boss cut-scene sound. Other code toggles these widgets through the two Show methods.
 * Clicking skip sends an end-cut-scene request to the server, throttled in real time.
 */
using UnityEngine;

/// <summary>
/// Function : fcUIB_CutScene
/// Content : 대전 컷신에 대한 내용입니다.
/// Create: 2014.09.16
/// </summary>
public class fcUIB_CutScene : MonoBehaviour {

  private const string _btn_skip  = "CutSceneSkipLabel";

  GameObject _obj_skip            = null;
  UILabel _label_skip             = null;

  GameObject _cut_scene_ui        = null;

  /// <summary>
  /// Real time of the last skip request; starting at 0 lets the first click pass once 3 seconds
  /// have elapsed since startup.
  /// </summary>
  float _send_time                = 0.0f;

  void Awake( ) {
    _cut_scene_ui = fcGameObject.FindChild( base.gameObject, "BossCutSceneStart" );
    _cut_scene_ui.SetActive( false );

    _obj_skip = fcUIEventButton.EventClick( this.gameObject, _btn_skip );
    _obj_skip.SetActive( false );

    fcGameObject.FindComponent< UILabel >( this.gameObject, _btn_skip, ref _label_skip );
    _label_skip.gameObject.SetActive( false );

	fcSingleton<fcSoundManager>.Instance.PlaySound( fcE_SOUND_TYPE.BossCutScene, true, 1f );
  }

  // -------------------------------------------------
  // Operation
  void Event_Click( string strName ) {
    // 스킵 패킷
    if( strName == _btn_skip &&
        Time.realtimeSinceStartup - _send_time > 3f ) {
      // At most one request per 3 seconds; realtimeSinceStartup ignores timeScale, so the throttle
      // holds even while the game is paused.
      _send_time = Time.realtimeSinceStartup;
      fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_EndCutSceneReq( );
    }
  }

  /// <summary>
  /// CutScene Skip UI를 보이거나 감춘다.
  /// </summary>
  public void ShowCutSceneSkipUI( bool show ) {
    // Both widgets come from Awake; without them the call does nothing.
    if( _obj_skip == null || _label_skip == null ) {
      return;
    }

    _obj_skip.SetActive( show );
    _label_skip.gameObject.SetActive( show );
  }

  /// <summary>
  /// CutScene Boss UI를 보이거나 감춘다.
  /// </summary>
  /// <param name="boss_name"></param>
  /// <param name="show"></param>
  public void ShowCutSceneBossUI( string boss_name, bool show ){
    if( _cut_scene_ui == null ) {
      return;
    }

    // The name is written before the banner is toggled, also when hiding it.
    fcSingleton<fcUIManager>.Instance.SetUILabel( _cut_scene_ui, "BossName", boss_name, false );
    _cut_scene_ui.SetActive( show );
  }

}
