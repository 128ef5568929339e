/*
 * Shows the block-list part of the friends screen, with a count of blocked names against the
 * configured limit, and has its scroll view rebuild the list each time the part is entered. The
 * empty-list text is set once here, and the scroll view toggles its visibility.
 */
using UnityEngine;

public class fcUIM_Friend_Block : fcUIPart
{
	private fcUIM_Friend_BlockScrollView _block_scrollview;
    public fcUIM_Friend_BlockScrollView p_block_scrollview
    {
        get { return _block_scrollview; }
        set { _block_scrollview = value; }
    }

	private GameObject _go_desc_label;
    public GameObject p_go_desc_label
    {
        get { return _go_desc_label; }
        set { _go_desc_label = value; }
    }

	public void Awake()
	{
		fcGameObject.FindComponent<fcUIM_Friend_BlockScrollView>(this.gameObject, "FriendBlock_ScrollView", ref _block_scrollview);

		_go_desc_label = fcGameObject.FindChild(this.gameObject, "Desc_Label");

        ResetUILabel();
    }

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Desc_Label", "GT_User_Block_None", true);
		UpdateUILabel();
	}

	public void UpdateUILabel()
	{
		string Name = string.Empty;

		// Produces text such as "<label>: 3 / 50" from the saved block list size and the limit.
		Name 	 = fcSingleton<fcGameText>.Instance.GetText("GT_User_Block", true) + ": ";
		Name 	+= fcSingleton<fcUserConfig>.Instance.p_block_name_list.Count + " / ";
		Name 	+= fcSingleton<fcDataManager>.Instance._other_data._max_block_user_name;

		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "BlockCount_Label", Name, false);
	}

	override public void ChangePart()
    {
		// 현재 차단유저 리스트의 수 표시
		UpdateUILabel();
		// 차단유저 리스트 표시
		_block_scrollview.AddItemList();
    }

    override public void ClosePart()
    {

    }

	/// <summary>
	/// Never consumes back.
	/// </summary>
	override public bool OnBack()
	{
		return false;
	}
}
