///---------------------------------------------------------------------------------------
#region WIKI STEP : 1024 스킬이 AI에 준수해야할 삭제 및 타입 명시

public enum fcE_Bullet_Target_Type
{
    /// <summary>
    /// Explicitly set to 0, so Bottom takes the value 1.
    /// </summary>
    Center = 0,     // 몬스터 중간
    Bottom,         // 몬스터 발밑
}
#endregion WIKI STEP : 1024 스킬이 AI에 준수해야할 삭제 및 타입 명시
