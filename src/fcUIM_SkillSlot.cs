/*
 * One skill slot in the UI. It shows an owned skill's icon, grade and reinforce level, or, when no
 * skill is given, a greyed-out icon looked up from the skill key. The owner sets the key with
 * SetSkillKey before calling SetSkill(null), and can register _on_click_callback to receive the
 * slot on click.
 */
using UnityEngine;

public class  fcUIM_SkillSlot : MonoBehaviour
{
	public    delegate void     OnClickCallback(fcUIM_SkillSlot   slot);
	public    OnClickCallback   _on_click_callback = null;
	fcSkill                     _skill_info = null;
	public	fcSkill		p_skill_info{	get { return _skill_info; } }
	int							_skill_key = 0;
	public	int			p_skill_key{	get { return _skill_key; } }
	public	void		SetSkillKey(int	key)											{	_skill_key = key;	}

	fcDataInfoSkill				_skill_data = null;
	public	fcDataInfoSkill		p_skill_data {	get { return _skill_data; } }

	UITexture					_icon;
	UILabel						_reinforce;
	UISprite					_rank;
	
	void 	Awake()
	{
		_icon = this.gameObject.GetComponentInChildren<UITexture>();
		fcGameObject.FindComponent<UITexture>(this.gameObject, "Texture", ref _icon, false);
		fcGameObject.FindComponent<UILabel>(this.gameObject, "Reinforce", ref _reinforce, false);
		fcGameObject.FindComponent<UISprite>(this.gameObject, "Rank", ref _rank, false);
	}
	
	void	OnClick()	{	if (_on_click_callback != null) _on_click_callback(this);	}
	
	/// <summary>
	/// Hides every part, so SetSkill starts from a blank slot.
	/// </summary>
	void	CleanUpItem()
	{
		_skill_info = null;
		_icon.gameObject.SetActive(false);
		_reinforce.gameObject.SetActive(false);
		_rank.gameObject.SetActive(false);
	}
	
	public	void	SetSkill(fcSkill	skill)
	{
		CleanUpItem();
		
		if(skill != null) {
			_skill_info = skill;
			fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, skill.p_data_skill._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
			_icon.color			=	Color.white;
			_icon.gameObject.SetActive(true);
			
			_rank.gameObject.SetActive(true);
			// Grade 3 gives the sprite "Grade3".
			_rank.spriteName	=	string.Format("Grade{0}", skill.p_skill_grade);
			
			// Level 0 keeps the "+" label hidden; level 5 shows "+5".
			if(skill.p_skill_level > 0) {
				_reinforce.gameObject.SetActive(true);
				_reinforce.text	=	string.Format("+{0}", skill.p_skill_level);
			}
		} else {
			// For an empty slot, the icon comes from static skill data for _skill_key and is drawn
			// in the disabled colour with no rank. If no data is found, the slot stays blank.
			_skill_data	=	fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_skill_key, fcE_DATAINFO_TYPE.Skill);
			if(_skill_data != null) {
				if(!string.IsNullOrEmpty(_skill_data._icon_name))
					fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, _skill_data._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
				else
					_icon.mainTexture	=	null;
				
				_icon.color			=	fcUIManager._disable_color;
				_icon.gameObject.SetActive(true);
				_rank.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Reparents the slot under another transform and resets its local position, rotation and scale
	/// so it sits exactly on that transform.
	/// </summary>
	public	void	ReplaceTransform(Transform	org_transform)
	{
		this.gameObject.transform.parent		=	org_transform;
		this.gameObject.transform.localPosition	=	Vector3.zero;
		this.gameObject.transform.localRotation	=	Quaternion.identity;
		this.gameObject.transform.localScale	=	Vector3.one;
	}
}
