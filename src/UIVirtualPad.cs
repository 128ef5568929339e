/*
 * Turns a touch drag into one of 16 snapped movement directions and sends them to the battle
 * network handler, while drawing an on-screen knob. OnPress binds the pad to the touch that
 * started it, records the press point and enables Update. Update reads that touch each frame,
 * moves the knob through ApplyMovement and passes the drag (current point minus press point) to
 * Send. Send builds its direction table on first use, refuses when the hero cannot move, and sends
 * a request only when the snapped angle changes. A release by the same touch sends -1 and
 * recenters the knob.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIVirtualPad : MonoBehaviour
{
    // 일반사항
	public Transform _controler;			//컨트롤러(손가락)
	/// <summary>
	/// When true, ApplyMovement also limits the stored inner position to _radius around the center;
	/// the knob transform is clamped to _radius either way.
	/// </summary>
	public bool _is_normalize = false;      

    private const float _show_distance = 0.0f; //눌렀을때 중앙에서 멀어지면 화살표 보여줌
    private bool _is_pressed = false;           //터치 여부


    // 컨트롤러 관련.
	public float _radius = 50.0f;					//컨트롤러 허용 반경
	public Vector2 _inner_position;					//실제 위치
	public Vector2 _center_position;				//Center Pad 위치
	/// <summary>
	/// -10 means no active touch. OnPress handles a release only when it comes from this id, so
	/// lifting another finger does not stop movement.
	/// </summary>
	public int _touch_id = -10;						//터치 아이디
	private Vector2 _press_pos = Vector2.zero;

    struct fcBaseDirInfo
    {
        public Vector3 dir;
        public float angle;
    }

    /// <summary>
    /// Filled by Send on its first call with 16 entries 22.5 degrees apart, and never rebuilt
    /// afterwards.
    /// </summary>
    List<fcBaseDirInfo> _base_dir = new List<fcBaseDirInfo>();

    /// <summary>
    /// Angle last sent to the server. It is -1 before any send and after a release, matching the
    /// -1.0f stop request.
    /// </summary>
    float _last_angle = -1;
    public float p_last_angle
    {
        get
        {
            return _last_angle;
        }
    }

    /// <summary>
    /// Set to 11.25 when the table is built; a drag within this many degrees of a base direction
    /// snaps to that direction.
    /// </summary>
    float _half_step = 0.0f; // 센드 타임 계산용

    public void Init(Vector3 pos)
    { 
        _center_position = pos;

		// Adding half the screen size means the pos given to Init is read as an offset from the
		// middle of the screen.
		_center_position.x += Screen.width/2;
		_center_position.y += Screen.height/2;		
    }

    void OnPress(bool press)
    {
        // Observers ignore both presses and releases.
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer == true)
            return;

		if ( press ) 
		{
            _update = true;

			_touch_id = UICamera.currentTouchID;

            // 초기화 로직
			_press_pos  = _inner_position = fcSingleton<fcUIManager>.Instance.GetUIMousePos();

            // Press point and inner position start out equal, so the first drag vector in Update
            // is zero and nothing is sent until the finger moves.
            ApplyMovement();			
		} 
		else if (_touch_id == UICamera.currentTouchID)
		{			
			_touch_id = -10;
			_update = false;

            _last_angle = -1;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_MoveDirectionReq(-1.0f);

			// Puts the inner position back on the center, so the knob's localPosition becomes
			// zero.
			ClearPosition();	
		}
    }	

    void Send(Vector3 dir)
    {
        if (_base_dir.Count == 0)
        {
            int TOTAL_BASE = 16;
            // 360 / 16 = 22.5 degrees per step, and half a step is 11.25.
            float _step = 360.0f / TOTAL_BASE;

            _half_step = _step * 0.5f;

            for (int count = 0; count < TOTAL_BASE; count++)
            {
                // 180 - (x) 구간으로 그린다. 수평방향이 180도이고 한방향의 각도는 x , 수직 방향 0, 90, 180, -> 평면화 시킼 수 있는 각도로 구성한다.
                float _angle = count * _step;
                Quaternion _rot = Quaternion.AngleAxis(_angle, Vector3.forward);
                // Rotates the up vector about Z. Count 4 (90 degrees) gives (-1,0,0), and count 12
                // (270 degrees) gives (1,0,0).
                Vector3 _base_dir_vec = _rot * Vector3.up;

                // 방향 및 각도
                fcBaseDirInfo _info;
                _info.dir = _base_dir_vec.normalized;
                // The angle is stored as 360 minus the rotation: count 12 is stored as 90, and
                // straight up (count 0) is stored as 360, not 0.
                _info.angle = 360.0f - _angle; // 캐릭터의 이동은 시계방향이므로 각도 자동 계산후 시계방향으로 맞저준다.
                _base_dir.Add(_info);
            }
        }

        // Update calls Send on every frame with a nonzero drag, so while movement is blocked this
        // message is posted on each of those frames and no direction is sent.
        if ( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsOrderEnable(true) == false ||
             fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsDisableMove(false) ||
             fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsAbnormalState(fcE_ABNORMAL_TYPE.Fear))
        {
            // 이동이 불가능한 상태이므로 계속해서 메시지 처리될 필요가 없다.
            fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Packet_Nak(fcPacketType.Packet_MovePositionReq, fcE_NAK_TYPE.BattleMove_CanNotMove, true, false, 0));
            return;
        }

        for (int count = 0; count < _base_dir.Count; count++)
        {
            // 특정 각도이상은 구분을 못해주므로 특정각 이하의 경우 자동으로 처리한다.
            float _diff_angle = Vector3.Angle(_base_dir[count].dir, dir);

            // The first entry closer than 11.25 degrees wins. A drag of (1,0) is 0 degrees from
            // entry 12, so 90 is sent once and then skipped while it equals _last_angle. A drag
            // exactly 11.25 degrees from two entries matches neither.
            if (_last_angle != _base_dir[count].angle && _diff_angle < _half_step)
            {
                if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
                {
                    // 스킬 버튼을 푸르게 
                    fcSingleton<fcUIManager>.Instance.p_battle_ui.SkillButtonEffect(null);
                }
                
                _last_angle = _base_dir[count].angle;
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_MoveDirectionReq(_base_dir[count].angle);
                return;
            }
        }
    }
    
    bool _update = false;
    public void Update()
    {
		if (_update == false)
			return;
	
        // A dead hero stops the per-frame work until the next press turns it back on.
        if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_live == false)
        {
            _update = false;
            return;
        }

		Vector3 v3 = UICamera.GetTouch(_touch_id).pos;
		_inner_position = fcSingleton<fcUIManager>.Instance.GetUIMousePos(v3);
	
        ApplyMovement();

        // The drag is measured from the press point, not from the pad center. A zero drag skips
        // Send, so the last direction sent stays in effect.
        Vector3 dir = _inner_position - _press_pos;
        if (dir != Vector3.zero)
            Send(dir);
    }

    // 컨트롤러 리셋.
    private void ClearPosition()
    {
        _inner_position = _center_position;
        ApplyMovement();
    }

    // 컨트롤러 위치 설정
    private void ApplyMovement()
    {
        // Knob offset from the pad center.
        Vector2 compareVector = _inner_position - _center_position;

		if(_is_normalize)
		{
	        //값 보정
	        if (compareVector.magnitude > _radius)
	        {
	            compareVector = compareVector.normalized * _radius;
	        }
		}

        //움직임 적용
        _inner_position = _center_position + compareVector;

        _controler.localPosition = compareVector;

        // With radius 50, an offset of (60,80) has length 100, so the knob is drawn at (30,40).
        // With _is_normalize the inner position also becomes center+(30,40).
        _controler.localPosition = Vector3.ClampMagnitude(_controler.localPosition, _radius);

	}

	// 가상 패드 보여지기 여부
	public void Show( bool show )
	{
        // Toggles this object and tells the battle UI, if it exists, whether the pad is shown.
        gameObject.SetActive(show);

        if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
            fcSingleton<fcUIManager>.Instance.p_battle_ui.CreateVirtualPad(show);
	}
}
