/*
 * One row in the chat channel list. It caches its label, alternating background and selection
 * highlight. On click it has the parent scroll view reset highlights, highlights itself, and
 * passes its label text to the chat window's channel selection, so p_sv must be set first.
 */
using UnityEngine;


public class fcUIG_ChannelItem : MonoBehaviour
{
	#region Memebers

	fcUIG_Channel_Scrollview _sv;

	UILabel _language;
    UISprite _bg;
    UISprite _select;

	#endregion

	#region Interfaces

	public fcUIG_Channel_Scrollview p_sv { get { return _sv; } set { _sv = value; } }
	/// <summary>
	/// Empty when no label was found.
	/// </summary>
	public string p_name { get { return _language != null ? _language.text : string.Empty; } }

	#endregion

	#region Core

	void Awake()
	{
		fcGameObject.FindComponent<UILabel>( gameObject, "Label", ref _language );
        fcGameObject.FindComponent<UISprite>(gameObject, "BG", ref _bg);
        fcGameObject.FindComponent<UISprite>(gameObject, "BG_Select", ref _select);
        ResetColor();
	}

	#endregion

	#region Public

	public void SetData( string language, int index )
	{
        _language.text = language;
        // Only even-indexed rows show the background, which stripes rows 0, 2, 4.
        _bg.gameObject.SetActive(index % 2 == 0 ? true : false);

    }

	public void ResetColor()
	{
        _select.gameObject.SetActive(false);
    }

	public void Select()
    {
        _select.gameObject.SetActive(true);
        
	}

	void OnClick()
	{
		// Select follows the reset, so this row ends up highlighted.
		p_sv.ResetSelect(string.Empty);

        Select();

        fcSingleton<fcUIManager>.Instance.p_chat.p_chat_all.SelectChannel(_language.text);
	}

	#endregion
}
