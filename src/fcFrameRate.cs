using UnityEngine;
//---------------------------------------------------------------
//  fcFrameRate
//
//  Last update 2015/10/29	fixed base fcFrameRate	2015/08/24
//  Last update 2014/06/18 time.deltatime은 좀 불안정한 값을 주기 때문에 
//						성능 최적화를 위해서 아래처럼 업데이트 수를 체크한 후 1초가 되면 초기화하는  방식으로 변경
//---------------------------------------------------------------       
public class fcFrameRate
{
    private int     _fFrameCount;
    private float   _fNextUpdate;
    private float   _fFPS;
    
    public float p_fFPS { get { return _fFPS; } }

    public void Update()
    {
        _fFrameCount++;

        // This counts updates in windows of about one second. At 60 updates per second, p_fFPS
        // reads 60. The first call reports 1, because _fNextUpdate starts at 0.
        if (Time.time > _fNextUpdate)
        {
            _fNextUpdate    = Time.time + 1f;
            _fFPS           = (float)_fFrameCount;
            _fFrameCount    = 0;
        }
    }
}
