/*
 * Scroll list of guild match tower rows, built from the player's guild tower table, which maps
 * tower numbers to battle UIDs. CreateTower rebuilds the rows in tower-number order and records
 * each row by number in _tower_list. SetTowerInfo and SetGuildMatchTowerProgress refresh a row by
 * battle UID, using a reverse search of the same table. TowerPingReq sends location pings,
 * throttled to one every half second.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//--------------------------------------------------------------
// ギルド戦 進行状況
//--------------------------------------------------------------
public class fcUIB_GuildMatch_Progress : fcUIScrollView {
	
	//------------
	//  : 構造体情報
	//------------
	private class fcGuildTowerInfo
	{
		/// <summary>
		/// One tower number and its battle UID, copied from the guild tower table so the entries
		/// can be sorted.
		/// </summary>
		public int p_battle_UID;
		public int p_no;
	}
	
	
	//-------------------
	// プライベートメンバ変数
	//-------------------
	private Dictionary<int, fcUIB_GuildMatch_TowerItem> _tower_list = new Dictionary<int, fcUIB_GuildMatch_TowerItem>();

	DateTime				_time = new DateTime();

	//--------------------
	// タワーコマンド
	//--------------------
	public void CreateTower()
	{
		// 親メソッドを呼ぶ前に削除すべきアイテムを削除
		DeleteItemAll();
		
		// Clearing here keeps rows from the previous build out of the number lookup.
		_tower_list.Clear();

		List<fcGuildTowerInfo> list = new List<fcGuildTowerInfo>();
		
		foreach( int no in fcSingleton<fcPlayerInfo>.Instance.p_guild_info._tower_info.Keys)
		{
			fcGuildTowerInfo info = new fcGuildTowerInfo();
			info.p_no = no;
			info.p_battle_UID = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._tower_info[ no ];
			if(list.Contains(info) == false)
			{
				list.Add( info );
			}
		}

		// Sorting by tower number puts the rows in ascending order, whatever order the dictionary
		// keys come in.
		list.Sort(delegate(fcGuildTowerInfo x, fcGuildTowerInfo y)
		{
			return x.p_no.CompareTo(y.p_no);
		});
		
		foreach( fcGuildTowerInfo info in list )
		{
			fcUIB_GuildMatch_TowerItem item = base.AddItem<fcUIB_GuildMatch_TowerItem>("UIB_TowerItem" );		
			item.SetData( info.p_no );
			
			// チーム判別の為に登録しておく
			if( _tower_list.ContainsKey( info.p_no ) == true )
			{
				_tower_list.Remove( info.p_no );
			}
			_tower_list.Add( info.p_no, item );	// キーは鯖から送られてくる配列順
		}
		
		// The parent lays the added items out from the top pivot once all rows exist.
		base.AfterDo( UIWidget.Pivot.Top ); 
	}
	
	
	public void SetTowerInfo( int battle_uid )
	{
		// Updates that arrive before CreateTower has built any rows are ignored.
		if( _tower_list.Count <= 0 ) return;
		
		fcCharacter c = fcSingleton<fcBattleManager>.Instance.GetCharacter( battle_uid );
		SetGuildMatchTowerProgress( c );
	}

	//-------------
	// ギルドタワーのセット
	//-------------
	public void SetGuildMatchTowerProgress( fcCharacter tower )
	{
		// 自分のもの探す
		fcUIB_GuildMatch_TowerItem item = _GetItem( tower.p_battle_uid );
		if( item == null ) return;
		
		item.SetData( tower );
	}
	
	/// <summary>
	/// Finds the tower number whose battle UID matches, then returns that number's row. Null if the
	/// UID is not in the table or the number has no row.
	/// </summary>
	private fcUIB_GuildMatch_TowerItem _GetItem( int battle_uid )
	{
		foreach( int no in fcSingleton<fcPlayerInfo>.Instance.p_guild_info._tower_info.Keys)
		{
			int uid = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._tower_info[ no ];
			if( uid != battle_uid ) continue;
			
			if( _tower_list.ContainsKey( no ) == false ) return null;
			return _tower_list[ no ];
		}
		return null;
	}

	// タワーをタッチした時
	public void TowerPingReq( int battle_uid )
	{
		if( battle_uid <= 0 ) return;
		// _time starts at DateTime's default value, so the first ping always passes. With a ping
		// at 10.0s, one at 10.4s is dropped and one at 10.6s is sent.
		if( DateTime.Now.Subtract( _time ).TotalSeconds <= 0.5 ) return;
		
		_time = DateTime.Now;

		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_SetBattleLocationPointReq( battle_uid );
	}
}
