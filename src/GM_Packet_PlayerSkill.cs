/*
 * Turns three server replies about player skill points into client state. Each class parses its
 * packet into private fields in SetData, and Update then acts only on those fields, so SetData or
 * a filling constructor must run first. A set reply writes one key/point pair to the player info
 * on result 0, or shows an error text otherwise. A fetch reply merges the received pairs into a
 * dictionary and hands them to the player info with start/end flags. A clear reply resets the
 * stored skills on result 0.
 */
using System.Collections.Generic;

public class fcGM_Packet_SetPlayerSkillPointAck : fcGameMessage {
	private byte _result;
	private int _skill_key;
	private int _point;

	public fcGM_Packet_SetPlayerSkillPointAck()
	{
		
	}

	/// <summary>
	/// Builds the message without a packet. _result stays at its default 0, so Update takes the
	/// success path and stores the given pair.
	/// </summary>
	public fcGM_Packet_SetPlayerSkillPointAck( int skill_key, int point )
	{
		_skill_key	= skill_key;
		_point		= point;
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_SetPlayerSkillPointAck pPacket = new fcPacket_SetPlayerSkillPointAck();
		pPacket.ByteToPacket( pData );
		_result		= pPacket.result;
		_skill_key	= pPacket.player_skill.skill_key;
		_point		= pPacket.player_skill.point;
	}

	public override bool Update()
	{
		// Zero means success. Any other result code leaves the player's skills unchanged and shows
		// only the error text.
		if( _result == 0 )
		{
			fcSingleton<fcPlayerInfo>.Instance.SetPlayerSkill( _skill_key, _point );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_PlayerSkill_Error_Message_01", fcE_MESSAGE_BOX_TYPE.OK );
		}

		return false;
	}
}

public class fcGM_Packet_GetPlayerSkillPointAck : fcGameMessage {
	private ulong											_player_no;
	private bool											_start;
	private bool											_end;
	private fcE_PLAYER_INFO_TYPE							_info_type;
	private Dictionary<int, int>							_skill_list = new Dictionary<int, int>();

	public fcGM_Packet_GetPlayerSkillPointAck()
	{
		
	}

	/// <summary>
	/// Takes the caller's dictionary as its own list and marks the batch as both first and last,
	/// with the local player's number. Update therefore treats it as one complete set for this
	/// player and skips the other-hero load.
	/// </summary>
	public fcGM_Packet_GetPlayerSkillPointAck( Dictionary<int, int> skill_list )
	{
		_skill_list = skill_list;
		_player_no	= fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no;
		_start		= true;
		_end		= true;
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetPlayerSkillPointAck pPacket = new fcPacket_GetPlayerSkillPointAck();
		pPacket.ByteToPacket( pData );

		// Keys already in _skill_list are skipped, so the first point seen for a key wins. For
		// example, key 5 arriving with point 3 and then with point 7 keeps 5→3.
		for( int i = 0; i < pPacket.player_skill_count; ++i )
		{
			if( _skill_list.ContainsKey( (int)pPacket.player_skills[i].skill_key ) == true )
			{
				continue;
			}

			_skill_list.Add( (int)pPacket.player_skills[i].skill_key, (int)pPacket.player_skills[i].point );
		}

		_player_no	= pPacket.player_no;
		_start		= pPacket.start;
		_end		= pPacket.end;
		_info_type	= (fcE_PLAYER_INFO_TYPE)pPacket.info_case;
	}

	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.EnterPlayerSkill( _skill_list, _player_no, _start, _end );

		// Another player's data triggers LoadOtherHeroInfo only on the packet marked as the end of
		// the batch, after EnterPlayerSkill has received this chunk.
		if( _player_no != fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no && _end == true )
		{
			fcSingleton<fcPlayerInfo>.Instance.LoadOtherHeroInfo( _player_no, _info_type );
		}

		return false;
	}
}

public class fcGM_Packet_ClearPlayerSkillPointAck : fcGameMessage {
	private byte _result;

	public fcGM_Packet_ClearPlayerSkillPointAck()
	{
		
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_ClearPlayerSkillPointAck pPacket = new fcPacket_ClearPlayerSkillPointAck();
		pPacket.ByteToPacket( pData );

		_result = pPacket.result;
	}

	public override bool Update()
	{
		if( _result == 0 )
		{
			fcSingleton<fcPlayerInfo>.Instance.ClearPlayerSkillsInfo( false );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_PlayerSkill_Error_Message_02", fcE_MESSAGE_BOX_TYPE.OK );
		}

		return false;
	}
}
