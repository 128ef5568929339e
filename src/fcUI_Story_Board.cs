/*
 * Story picture pager. ChangeScene shows a page by creating its prefab from _story_image under
 * this object and destroying the previous one. It hides Prev on the first page and Next on the
 * last, and shows End only where Next is hidden. Next and Prev step _page within range, and End
 * runs p_on_end once, clears it and hides the board.
 */
using UnityEngine;

public class fcUI_Story_Board : MonoBehaviour
{
	const string _btn_next = "BTN_Next";
	const string _btn_prev = "BTN_Prev";
	const string _btn_end = "BTN_End";

	int _page = 0;
	GameObject go_btn_prev;
	GameObject go_btn_next;
	GameObject go_btn_end;

	/// <summary>
	/// Must not exceed the number of entries in _story_image, since the page indexes that array.
	/// </summary>
	int _max_page = 2;	
	string[] _story_image = new string[] {"Story1", "Story2"};

	GameObject _go_story;

	Callback _on_end;
	public Callback p_on_end { get { return _on_end; } set { _on_end = value; } }

    void Awake()
	{
		go_btn_next = fcUIEventButton.EventClick(gameObject, _btn_next, fcE_SOUND_TYPE.Button);
		go_btn_prev = fcUIEventButton.EventClick(gameObject, _btn_prev, fcE_SOUND_TYPE.Button);
		go_btn_end = fcUIEventButton.EventClick(gameObject, _btn_end, fcE_SOUND_TYPE.Button);
	}

	public void ChangeScene(int page = 0)
	{
		// Out-of-range pages are ignored. With two pages only 0 and 1 are accepted.
		if (page < 0 || page >= _max_page)	
			return ;

		_page = page;
		go_btn_prev.SetActive (page != 0);
		go_btn_next.SetActive (page != _max_page-1);
		go_btn_end.SetActive (!go_btn_next.activeSelf);

		if(_go_story != null)
			GameObject.Destroy(_go_story);

		_go_story = fcSingleton<fcUIManager>.Instance.CreateUI(gameObject.transform, _story_image[page]);
	}

	void Event_Click(string name)
	{
		if (name == _btn_next)
		{
			// Tapping Next on the last page leaves _page at the last index and rebuilds nothing.
			if (++_page >= _max_page)
			{
				_page = _max_page-1;
				return ;
			}

			ChangeScene(_page);
		}
		else if (name == _btn_prev)
		{
			if (--_page < 0)
			{
				_page = 0;
				return;
			}

			ChangeScene(_page);
		}
		else if (name == _btn_end)
		{
			if (p_on_end != null)
			{
				p_on_end();
				p_on_end = null;
			}

			gameObject.SetActive(false);
		}
	}
}
