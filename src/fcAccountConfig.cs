/*
 * Copies the player's login values between the fcPlayerInfo singleton and fcGameConfig storage
 * under four keys: ID, access_token, Account and Credential. SaveInfo and SaveCredentials each
 * write one pair and then call Save, so each pair is saved on its own. LoadInfo reads all four
 * back into fcPlayerInfo. DeleteCredentials removes the second pair from storage and zeroes it in
 * memory.
 */
using UnityEngine;

///////////////////////////////////////////////////////////
// 계정.
public class fcAccountConfig : fcSingleton<fcAccountConfig>
{
	//////////////////////////////////////////////////////////////////////
	// 생성자.
	//////////////////////////////////////////////////////////////////////
	public fcAccountConfig()
	{
	}

	//////////////////////////////////////////////////////////////////////
	// 	정보가 저장되어 있다면 맞게 처리를 해준다.
	//////////////////////////////////////////////////////////////////////
	public void SaveInfo()
	{
		fcGameConfig.Set("ID", 					fcSingleton<fcPlayerInfo>.Instance.p_player_id);
		fcGameConfig.Set("access_token", 		fcSingleton<fcPlayerInfo>.Instance.p_account_access_token);
		fcGameConfig.Save();
	}

	//////////////////////////////////////////////////////////////////////
	// credential 정보를 저장한다.
	//////////////////////////////////////////////////////////////////////
	public void SaveCredentials()
	{
		fcGameConfig.Set("Account", fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no);
		fcGameConfig.Set("Credential", fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials);

		fcGameConfig.Save();
	}

	//////////////////////////////////////////////////////////////////////
	// credential 정보를 삭제한다.
	//////////////////////////////////////////////////////////////////////
	public void DeleteCredentials()
	{
		fcGameConfig.Delete("Account");
		fcGameConfig.Delete("Credential");
		fcGameConfig.Save();

		// Zeroing the in-memory values keeps fcPlayerInfo in line with the deleted keys without a
		// reload.
		fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no = 0;
		fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials = 0;
	}

	//////////////////////////////////////////////////////////////////////
	// 	정보를 로드한다.
	//////////////////////////////////////////////////////////////////////
	public void LoadInfo()
	{
		// One string buffer serves both ID and access_token: each Get writes into it by ref, and
		// the result is copied to fcPlayerInfo before the next read.
		string id = string.Empty;
		fcGameConfig.Get("ID", 					ref id);
		fcSingleton<fcPlayerInfo>.Instance.p_player_id = id;

		fcGameConfig.Get("access_token",		ref id);
		fcSingleton<fcPlayerInfo>.Instance.p_account_access_token = id;

		// creadentials information.
		long account_no = 0;
		fcGameConfig.Get("Account",				ref account_no);
		fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no = account_no;

		int credential = 0;
		fcGameConfig.Get("Credential",			ref credential);
		fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials = credential;
	}
}
