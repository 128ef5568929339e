/*
 * Shakes the main camera along its right or up axis with a sine wave whose amplitude shrinks as
 * the timer advances. OnUpdate only records the factor. When the timer finishes, OnUpdate removes
 * the last offset, snaps to the fcCameraControl position if the root has that component, and
 * destroys this component. LateUpdate applies the shake each frame by undoing the previous offset
 * before adding a new one.
 */
using UnityEngine;

public class fcTimer_ShakeCamera : fcTimer {
    private Camera _camera;

    private float _factor;
    
    //! 振動の強さ
    private float _power;
    //! 位相
    private float _phase;
    //! 周波数
    private float _freq;
    //! 横方向の揺れ
    private bool _is_horizontal;
    
    //! 現在の揺れによるずれ
    private Vector3 _offset;
    
    /// <summary>
    /// 開始する.
    /// </summary>
    /// <param name="duration">制御時間.</param>
    /// <param name="power">振動の強さ.</param>
    /// <param name="phase">フェーズ.</param>
    /// <param name="freq">周波数.</param>
    /// <param name="horizontal">横揺れかどうか.</param>
    public static fcTimer_ShakeCamera Begin( float duration, float power, float phase, float freq, bool horizontal )
    {
        fcTimer_ShakeCamera ret = fcTimer.Begin<fcTimer_ShakeCamera>( Camera.main.gameObject, duration, true );
        ret._camera = Camera.main;
        
        ret._factor = 0.0f;
        ret._power = power;
        ret._phase = phase * Mathf.PI;
        // Phase is given in half-turns and freq is doubled. For example, phase 0.5 and freq 3 give
        // π/2 radians and 6.
        ret._freq = freq * 2;
        ret._is_horizontal = horizontal;
        ret._offset = Vector3.zero;
        
        return ret;
    }
    
    /// <summary>
    /// 更新する
    /// </summary>
    /// <param name="factor"></param>
    protected override void OnUpdate( float factor , bool is_finished)
    {
        _factor = factor;
        if( is_finished )
        {
            _camera.transform.localPosition -= _offset;
            if(_camera.gameObject.transform.root != null)
            {
                fcCameraControl control_v2 = _camera.gameObject.transform.root.GetComponent<fcCameraControl >();
                if(control_v2 != null)
                {
                    _camera.transform.localPosition = control_v2._camera_position;
                }
            }
            
            Destroy(this);
            return;
        }
    }
    
    /// <summary>
    /// LateUpdate
    /// </summary>
    void LateUpdate ()
    {
        // Removing the previous offset first stops offsets from piling up across frames.
        _camera.transform.localPosition -= _offset;
        
        Vector3 dir;
        if( _is_horizontal )
        {
            dir = _camera.transform.right;
        }
        else
        {
            dir = _camera.transform.up;
        }
        
        // With power 0.2, _freq 6 and _phase π/2, at _run_time 0 and factor 0 the offset is 0.2
        // along dir. At factor 0.5 the amplitude halves.
        _offset = dir * _power * Mathf.Sin( 2 * Mathf.PI * (this._run_time * _freq) + _phase ) * (1 - _factor);
        _camera.transform.localPosition += _offset;
    }
}
