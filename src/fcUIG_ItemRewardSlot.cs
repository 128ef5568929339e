/*
 * Shows one reward in a clickable slot. Awake looks up the slot's child widgets by name. SetItem
 * first hides all of them through CleanUpItem and then turns on only the widgets that the reward's
 * type and item data call for. Clicks and presses go to delegates that the owner assigns, and each
 * delegate gets the slot back. SetItem and the grade setters use the cached widgets, so they
 * depend on Awake having found each child.
 */
using UnityEngine;

public class fcUIG_ItemRewardSlot : MonoBehaviour
{
	public delegate void OnClickCallback(fcUIG_ItemRewardSlot slot);

	public delegate void OnPressCallback(fcUIG_ItemRewardSlot slot, bool is_pressed);

	/// <summary>
	/// The reward on display. It is null after CleanUpItem or after SetItem(null), and click
	/// handlers read it through p_reward_data to learn which reward was picked.
	/// </summary>
	private fcRewardData _reward_data;

	private UITexture _icon;

	private UILabel _label_level;

	private UISprite _marker;

	private UISprite _artifact_type;

	private UISprite _artifact_grade;

	private UISprite _artifact_trans;

	private UILabel _label_count;

	private UISprite _avatar_grade;

	/// <summary>
	/// Set by owners such as the select-box scroll view. The slot passes itself, so one handler can
	/// serve every slot in a list.
	/// </summary>
	public fcUIG_ItemRewardSlot.OnClickCallback _on_click_callback;

	public fcUIG_ItemRewardSlot.OnPressCallback _on_press_callback;

	public fcRewardData p_reward_data
	{
		get
		{
			return this._reward_data;
		}
	}

	private void Awake()
	{
		this._icon = base.gameObject.GetComponentInChildren<UITexture>();
		fcGameObject.FindComponent<UITexture>(base.gameObject, "Texture", ref this._icon, false);
		fcGameObject.FindComponent<UISprite>(base.gameObject, "Marker", ref this._marker, false);
		fcGameObject.FindComponent<UILabel>(base.gameObject, "Count", ref this._label_count, false);
		fcGameObject.FindComponent<UILabel>(base.gameObject, "Level", ref this._label_level, false);
		fcGameObject.FindComponent<UISprite>(base.gameObject, "Artifact_Type", ref this._artifact_type, false);
		fcGameObject.FindComponent<UISprite>(base.gameObject, "Artifact_Grade", ref this._artifact_grade, false);
		fcGameObject.FindComponent<UISprite>(base.gameObject, "Artifact_Trans", ref this._artifact_trans, false);
		fcGameObject.FindComponent<UISprite>(base.gameObject, "CostumeGrade", ref this._avatar_grade, false);
	}

	/// <summary>
	/// If no callback is registered, the click is ignored.
	/// </summary>
	private void OnClick()
	{
		if (this._on_click_callback != null)
		{
			this._on_click_callback(this);
		}
	}

	private void OnPress(bool is_pressed)
	{
		if (this._on_press_callback != null)
		{
			this._on_press_callback(this, is_pressed);
		}
	}

	/// <summary>
	/// Hides every widget so that a reused slot shows nothing left over from its previous reward.
	/// </summary>
	private void CleanUpItem()
	{
		this._reward_data = null;
		this._icon.gameObject.SetActive(false);
		this._marker.gameObject.SetActive(false);
		this._label_count.gameObject.SetActive(false);
		this._label_level.gameObject.SetActive(false);
		this._artifact_type.gameObject.SetActive(false);
		this._artifact_grade.gameObject.SetActive(false);
		this._artifact_trans.gameObject.SetActive(false);
		this._avatar_grade.gameObject.SetActive(false);
	}

	public void SetItem(fcRewardData reward)
	{
		// Clearing happens before the null check, so a null reward leaves an empty slot. A reward
		// of any other type is stored but shows no widget.
		this.CleanUpItem();
		if (reward == null)
		{
			return;
		}
		this._reward_data = reward;
		switch (reward.type)
		{
		case fcE_REWARD_TYPE.Item:
		{
			// For Item rewards, reward.value is the item key. For AngelStone rewards it is a skill
			// key.
			fcItemInfo fcItemInfo = new fcItemInfo(reward.value);
			fcSingleton<fcUIManager>.Instance.CreateTexture(this._icon, fcItemInfo.p_data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
			this._icon.gameObject.SetActive(true);
			// The count label appears only for stackable items with more than one unit. A count of
			// 3 shows "x3", and a count of 1 keeps the label hidden.
			if (fcItemInfo.p_data.p_is_stackable && reward.count > 1)
			{
				this._label_count.gameObject.SetActive(true);
				this._label_count.text = string.Format("x{0}", reward.count.ToString());
			}
			if (fcItemInfo.IsArtifactItem())
			{
				this._artifact_type.gameObject.SetActive(true);
				this._artifact_type.spriteName = string.Format("ArtifactType_{0}", fcItemInfo.p_data.p_item_artifact_type);
				// The grade enum starts at zero, so 1 is added to give sprite suffixes from 1.
				// SetGrade hides the widget for results of 0 or less.
				this.SetGrade((int)fcItemInfo.p_data.p_item_grade + 1);
				if (fcItemInfo.p_reinforce_value > 0)
				{
					this._artifact_trans.gameObject.SetActive(true);
					// Reinforce values above 6 share the sixth sprite. A value of 4 gives
					// "Transcendence4", and a value of 9 gives "Transcendence6".
					if (fcItemInfo.p_reinforce_value >= 6)
					{
						this._artifact_trans.spriteName = "Transcendence6";
					}
					else
					{
						this._artifact_trans.spriteName = string.Format("Transcendence{0}", fcItemInfo.p_reinforce_value);
					}
				}
				else
				{
					this._artifact_trans.gameObject.SetActive(false);
				}
			}
			else if (fcItemInfo.IsAvatarItem())
			{
				// Uses the same +1 shift as artifacts. GetAvatarGradeString turns the results 1 to
				// 5 into C, B, A, S and SS.
				this.SetAvatarGrade((int)fcItemInfo.p_data.p_item_grade + 1);
			}
			break;
		}
		case fcE_REWARD_TYPE.AngelStone:
		{
			fcDataInfoSkill dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(reward.value, fcE_DATAINFO_TYPE.Skill);
			fcSingleton<fcUIManager>.Instance.CreateTexture(this._icon, dataInfo._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
			this._icon.gameObject.SetActive(true);
			break;
		}
		}
	}

	public void SetGrade(int grade)
	{
		if (grade <= 0)
		{
			this._artifact_grade.gameObject.SetActive(false);
			return;
		}
		this._artifact_grade.gameObject.SetActive(true);
		this._artifact_grade.spriteName = string.Format("ArtifactType_Grade{0}", grade);
		// Resizes the sprite to its native size, since the grade sprites can differ in size.
		this._artifact_grade.MakePixelPerfect();
	}

	public void SetAvatarGrade(int grade)
	{
		if (grade <= 0)
		{
			this._avatar_grade.gameObject.SetActive(false);
			return;
		}
		this._avatar_grade.gameObject.SetActive(true);
		this._avatar_grade.spriteName = string.Format("Grade{0}", this.GetAvatarGradeString(grade));
		this._avatar_grade.MakePixelPerfect();
	}

	/// <summary>
	/// Maps 1 to 5 onto C, B, A, S and SS. Any other value, including 6, returns an empty string,
	/// so SetAvatarGrade builds the sprite name "Grade".
	/// </summary>
	public string GetAvatarGradeString(int grade)
	{
		if (grade == 1)
		{
			return "C";
		}
		if (grade == 2)
		{
			return "B";
		}
		if (grade == 3)
		{
			return "A";
		}
		if (grade == 4)
		{
			return "S";
		}
		if (grade == 5)
		{
			return "SS";
		}
		if (grade == 6)
		{
            return "";
        }
        return string.Empty;
	}

	/// <summary>
	/// The color is set even when hiding. The select box shows green for the chosen slot and white
	/// when clearing.
	/// </summary>
	public void SetMarker(bool show, Color color)
	{
		this._marker.gameObject.SetActive(show);
		this._marker.color = color;
	}
}
