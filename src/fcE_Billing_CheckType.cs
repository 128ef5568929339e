#region Billing Status
public enum fcE_Billing_CheckType
{
    /// <summary>
    /// Click_Cash is 0, the default check when none is given.
    /// </summary>
    Click_Cash, // 캐시 클릭할 때 확인 가능한지 여부 확인
    Login_Game, // 게임 시작할 때 확인
}
#endregion Billing Status
