/************************************************************
 * MapEvent UI 블록단위에서 사용하는 열거형 정보
 ************************************************************/
#region enum

	/// <summary>
	/// 블록단위에서 사용하는 이벤트 바인드 정보
	/// </summary>
	public enum MapEvent_Bind_Type
	{
		/// <summary>
		/// operator_ carries a trailing underscore since operator is a C# keyword; none is 0 and
		/// delay_time is 13.
		/// </summary>
		none

		,operator_
		,condition
		,execution
		,int_0
		,int_1
		,float_0
		,bool_0
		,string_0
		,string_1
		,vector2_0
		,vector2_1
		,vector3_0
		,delay_time
	};

#endregion
