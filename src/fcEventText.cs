/*
 * Downloads a remote key=value text list, parses it into a table with lowercase keys, and turns
 * each enabled entry whose key contains "eventpopup_" into popup settings whose images are then
 * queued for download. DownLoadEventText starts the chain: its download handler decodes the bytes
 * and calls _LoadInfo, which rebuilds the text table and then calls _SetPopupEventList. That
 * method keys popup entries by the same string it uses when queuing each image, drops keys missing
 * from the new list, mirrors the keys into the event manager's index list, and invokes the stored
 * callback once nothing is left to download. GetEventPopupInfo and GetEventPopupTex read the
 * resulting tables and return null for unknown keys.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// イベント関連のテキスト情報を取得するクラス 
/// </summary>
public sealed class fcEventText : fcSingleton<fcEventText>
{
	// ------------------------------------------------------
	// 定義
	// ------------------------------------------------------
	// イベントポップアップのクリックした後の処理
	public enum fcE_EVENTPOPUP_TYPE
	{
		None = 0,			// なにもせず終了
		Rink,				// ダウンロードした画像の指定リンクへ飛ばす
		Purchase,			// 指定したIDの商品を購入画面に表示
		SendShop,			// 指定したIDの商品を送れるショップに表示
		Count,
	}

	/// <summary>
	/// テキストデータA
	/// </summary>
	private Callback _call;
	/// <summary>
	/// Number of image downloads still pending in the current pass; each successful image handler
	/// decrements it, and the callback fires when it reaches zero.
	/// </summary>
	private int _down_count = 0;
	private Dictionary<string,string> _text = new Dictionary<string,string>();

	/// <summary>
	/// イベントポップアップ関連情報
	/// </summary>
	private Dictionary<string,fcEventPopupInfo> _popup_event_list = new Dictionary<string,fcEventPopupInfo>();
	private Dictionary<string,Texture2D> _popup_event_image_list = new Dictionary<string,Texture2D>();

	public class fcEventPopupInfo 
	{
		public string	_key = string.Empty;		// キー
		public string	_url = string.Empty;		// ダウンロードするURL
		public string	_file = string.Empty;		// ローカルに保存する場合はファイル名にする
		/// <summary>
		/// Compared with the previously listed entry's value: an equal ver plus an image already
		/// held skips the re-download. It is also passed as a string when the image download is
		/// queued.
		/// </summary>
		public int		ver = 0;					// バージョン数（この値が違った場合、再ダウンロードする）

		// クリック後の動作設定
		public fcE_EVENTPOPUP_TYPE _popup_type = fcE_EVENTPOPUP_TYPE.None;

		// popup_type ごとの設定すべきデータ
		public int _int_param = 0;				// Purchase, SendShop
		public string _string_param = string.Empty;		// Rink
	}

	/// <summary>
	/// Matches strType against each enum member's exact, case-sensitive name; for example
	/// "Purchase" yields Purchase, while "purchase" or an unknown word falls back to None.
	/// </summary>
	private fcEventText.fcE_EVENTPOPUP_TYPE GetEventPopupType( string strType )
	{
		// Enumを文字から割り出すには、以下のやり方でできる
		System.Array values = System.Enum.GetValues( typeof( fcE_EVENTPOPUP_TYPE ) );
		foreach( fcE_EVENTPOPUP_TYPE type in values )
		{
			if( type.ToString() == (string)strType )
			{
				return type;
			}
		}
		return fcE_EVENTPOPUP_TYPE.None;
	}

	// テキストデータのダウンロード
	public void DownLoadEventText( Callback call = null )
	{
		// Resetting the count and callback before queuing keeps a previous pass's values from
		// carrying over; _call is invoked later from _SetPopupEventList.
		_down_count = 0;
		_call = call;
		fcDownloadManager.Instance.AddDown( new fcDownInfo( 
			"event.txt",
			fcDownloadManager.WEB_URL + "event.txt", 
			( fcDownInfo downInfo, bool bError ) =>{if( bError ){
					// エラー表示
					((fcUIG_BoxBase)fcUIManager.Instance.p_message_box).ShowMessageFromGameText(
							"GT_Down_Error_EventList",
							fcE_MESSAGE_BOX_TYPE.OK,
							null
							);
					return;
				}
				// The encoding is chosen by inspecting the downloaded bytes themselves before they
				// are decoded to text.
				Encoding encode = fcResourceUtil.GetEncodingType( downInfo._data_byte );
				_LoadInfo( encode.GetString( downInfo._data_byte ) );
			}), true);
	}

	// 読み込みの処理
	private void _LoadInfo( string data )
	{
		// 初期化
		_text.Clear();

		// 読み込み
		string[] lineSet = data.Split('\n');		
		// Lines are split on '\n' only, so a trailing '\r' from a CRLF file stays at the end of
		// the value.
		for( int i = 0; i < lineSet.Length; i++ )
		{
			// 改行は無視
			if( lineSet[i].Length == 0 )
				continue;
			// コメント
			if( lineSet[i][0] == ';')
				continue;
			
			string line = lineSet[i];
			//データ数
			int sep = line.IndexOf('=');
			if( sep == -1 )
				continue;	// エラーデータ
			// A line such as "key=" has nothing after '=' and is skipped, so every stored value is
			// non-empty.
			if(sep+1 >= line.Length)
				continue;	// エラーデータ
			//キー
			string key = line.Substring(0,sep);
			//テキスト
			string text = line.Substring( sep+1, line.Length - (sep+1) );
			//解析用につかう為に小文字で管理
			string key_lower = key.ToLower();
			// Keys are lowered, so lookups must use lowercase; a key repeated in the file makes
			// Dictionary.Add throw.
			_text.Add(key_lower,text);
		}

		// ポップアップ情報のセット
		_SetPopupEventList();
	}

	// ポップアップする情報のセット
	private void _SetPopupEventList()
	{
		List<string> _load_key_list = new List<string>();
		List<string> _seen_key_list = new List<string>();

		//この時点で　"eventpopup_0"　のキー　にだけ値が入っている
		foreach( string key in _text.Keys )
		{
			// イベントポップアップ格納
			if( key.Contains("eventpopup_") == false )
				continue;
				
			//値が n,url,file,n,n
			//[n/url/file]
			string value = _text[ key ];
			// Field order: enabled flag, version, URL base, file name, popup type, then one
			// type-specific parameter; e.g. "TRUE,3,base/,a.png,Purchase,12" gives ver 3, image
			// URL "base/a.png" and _int_param 12.
			string[] data = value.Split( new char[] { ',' } );
			fcEventPopupInfo info = new fcEventPopupInfo();
			info._key = key;
			// The first field disables the entry only when it reads FALSE in any letter case; any
			// other value, including TRUE, goes on to be parsed.
			if( data.Length > 0 )
			{
				// FALSEの場合、スキップ
				if( data[0].ToUpper() == "FALSE" )
					continue;
				
				info.ver = System.Convert.ToInt32( data[1] );
				info._url = data[2];
				info._file = data[3];
				// An unknown type becomes None, and then neither parameter field is read.
				info._popup_type = GetEventPopupType( data[4] );

				// popup_typeによって取得データを変化(Purchase, SendShop)
				if( info._popup_type == fcE_EVENTPOPUP_TYPE.Purchase
				   || info._popup_type == fcE_EVENTPOPUP_TYPE.SendShop )
				{
					info._int_param = System.Convert.ToInt32( data[5] );
				}

				// popup_typeによって取得データを変化(Rink)
				if( info._popup_type == fcE_EVENTPOPUP_TYPE.Rink )
				{
					info._string_param = data[5];
				}

				// ポップアップ情報に追加
				if( _popup_event_list.ContainsKey( key ) )
				{
					// An entry counts as unchanged only if it was already listed with the same
					// version and its image was downloaded; each key is counted once. Listed entries
					// are always replaced so new url, type and params take effect.
					if( _popup_event_list[key].ver == info.ver 
					   && _popup_event_image_list.ContainsKey( key )
					   && _load_key_list.Contains(key) == false )
						_load_key_list.Add( key );
					_popup_event_list.Remove( key );
				}
				_popup_event_list.Add( key, info );
				// Keys recorded here survive the pruning pass below; anything listed earlier but
				// absent now is removed along with its event manager index.
				_seen_key_list.Add( key );
			}
		}

		// 今回のリストにない情報は削除する
		foreach( string key in new List<string>( _popup_event_list.Keys ) )
		{
			if( _seen_key_list.Contains( key ) == false )
			{
				_popup_event_list.Remove( key );
				fcEventManager.Instance.p_eventpopup_indexs.Remove( key );
			}
		}

		// 情報に変化がなければ、終了処理を呼んで終了
		if( _load_key_list.Count == _popup_event_list.Count )
		{
			// ダウンロード終了を呼ぶ
			if( _call != null )
				_call();
			// Reached when every current entry is unchanged with its image already held, including
			// when both counts are zero; the callback then fires without rebuilding the manager's
			// index list.
			return;
		}

		// カウントをきめる
		_down_count = 0;
		foreach( fcEventPopupInfo info in _popup_event_list.Values )
		{
			if( _load_key_list.Contains( info._key ) == false && info._url.Length > 0 )
				_down_count++;
		}
		// Captured before queuing because the download handlers decrement _down_count; entries
		// with an empty URL are neither counted nor downloaded.
		bool bNoDown = ( _down_count == 0 );

		// ダウンロードを開始する
		foreach( fcEventPopupInfo info in _popup_event_list.Values )
		{
			// 見つけれなかったのでダウンロードをする
			if( _load_key_list.Contains( info._key ) == false && info._url.Length > 0)
			{
				// ダウンロード開始
				fcDownloadManager.Instance.AddDown( new fcDownInfo(
						info._key,
						info._file,
						info.ver.ToString(),
						info._url + info._file,
						(fcDownInfo downInfo, bool bError) =>{
							if( bError ){
								// エラー表示
								((fcUIG_BoxBase)fcUIManager.Instance.p_message_box).ShowMessageFromGameText(
									"GT_Down_Error_EventTex",
									fcE_MESSAGE_BOX_TYPE.OK,
									null
									);
								return;
							}
							// ローカル保存
							fcLocalFileManager.Instance.DataSave( downInfo );
							// イベント画像
							if( _popup_event_image_list.ContainsKey( downInfo._save_key ) )
								_popup_event_image_list.Remove(downInfo._save_key);
							// Replacing any older texture under the same key lets GetEventPopupTex
							// return the newest image.
							_popup_event_image_list.Add(downInfo._save_key,downInfo._down.texture); 

							_down_count--;
							// The callback runs once the counted images have all arrived.
							if( _down_count <= 0 && _call != null )
							{
								_call();
								_down_count = 0;
							}
						}),
						true
					);
			}
		}

		// ポップアップイベントリストに現在のイベントを登録する
		fcEventManager.Instance.p_eventpopup_indexs.Clear();
		// The manager's index list is rebuilt from the current keys before the no-download
		// callback, so that callback sees the full list.
		foreach( string key in _popup_event_list.Keys )
		{
			fcEventManager.Instance.p_eventpopup_indexs.Add( key );
		}

		// ダウンロードするものがなければ、終了処理を呼ぶ
		if( bNoDown && _call != null )
			_call();
	}

	/// <summary>
	/// ポップアップ情報を取得する(リストにはいっているもののみ)
	/// </summary>
	public fcEventPopupInfo GetEventPopupInfo( string key )
	{
		// Only entries from the latest parse are returned; disabled or dropped keys give null.
		if( _popup_event_list.ContainsKey( key ) == false )
			return null;
		return _popup_event_list[key];
	}

	/// <summary>
	/// ダウンロードしたポップアップ情報の画像を取得する
	/// </summary>
	public Texture2D GetEventPopupTex( string key )
	{
		// Images are not removed when keys are pruned from the popup list, so a dropped key can
		// still return its old texture here.
		if( _popup_event_image_list.ContainsKey( key ) == false )
			return null;
		return _popup_event_image_list[key];
	}
}
