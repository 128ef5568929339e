/// <summary>
/// Base for game messages whose subclasses implement Update. UpdateDelayTime counts _delay_time
/// down by the global object's delta or Unity's frame delta and returns true at zero or below.
/// IsDelayRun reports time still left.
/// </summary>
public abstract class fcGameMessage
{
	public bool	_hide_indicator = false;

	protected float    _delay_time = 0f;
	protected bool     _use_global_time = false;
	public fcE_NET_TYPE _net_type = fcE_NET_TYPE.FEMTO_NET_TYPE;  //! 보낼 타입, 기본 설정

	public abstract bool Update();

	public virtual bool p_is_battle_message { get { return false; } }

	public bool UpdateDelayTime()
	{
		if( _use_global_time )
		{
			_delay_time -= fcGlobalObject.p_GlobalObject.p_delta_time;
		}
		else
		{
			_delay_time -= UnityEngine.Time.deltaTime;
		}
		if( _delay_time <= 0f  )
			return true;

		return false;
	}

	public virtual void SetData(byte[] pData) { }

	public bool IsDelayRun()
	{
		return _delay_time > 0 ? true : false ;
	}
}
