/*
 * One box in the multi-draw popup. Setdata shows the drawn item's icon, grade, type and name,
 * dresses the closed box with the shop entry's icon and a grade-dependent effect, and hides the
 * reward. OpenBox runs on the box's own click or on the popup's open-all: it swaps the box for the
 * reward, plays the opening animation and effects, and asks the popup, through the shop UI, to
 * check whether all boxes are open. Setdata must run first, because OpenBox reads the item data.
 */
using UnityEngine;

public class fcUIM_Shop_MultiArtifact_Item : MonoBehaviour
{
	private const string _open = "BoxIcon";

	private fcDataInfoItem _data;

	private UITexture _tex;
	private UISprite _grade;
	private UISprite _type;
	private UITexture _box;
	private GameObject _go_reward;

	private Animator _ani;

	/// <summary>
	/// Makes OpenBox take effect only once per box; the popup reads it through p_is_open.
	/// </summary>
	private bool _is_open = false;

	/// <summary>
	/// Current grade effect; OpenBox replaces it with the opening effect.
	/// </summary>
	private fcEffectObject _effect = null;

	public bool p_is_open
	{
		get { return _is_open; }
		set { _is_open = value; }
	}

	private void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _open, fcE_SOUND_TYPE.Button);
		_go_reward = fcGameObject.FindChild(gameObject, "ArtifactIcon_Ani");
		fcGameObject.FindComponent<UITexture>(gameObject, _open, ref _box, false);
		fcGameObject.FindComponent<UITexture>(gameObject, "ArtifactTexture", ref _tex, false);
		fcGameObject.FindComponent<UISprite>(gameObject, "GradeIcon", ref _grade, false);
		fcGameObject.FindComponent<UISprite>(gameObject, "TypeIcon", ref _type, false);
		fcGameObject.FindComponent<Animator>(gameObject, "ArtifactIcon_Ani", ref _ani, false);
	}

	private void Event_Click(string strName)
	{
		if (strName == _open)
		{
			OpenBox();
		}
	}

	/// <summary>
	/// cnt is shown after the name only for stackable items, as "(x" + the formatted cnt + ")"; the
	/// default of 0 is shown as is.
	/// </summary>
	public void Setdata(fcDataInfoItem data, int cnt = 0)
	{
		_data = data;
		// A null item only clears _data and leaves the rest of the slot unchanged.
		if (_data == null)
		{
			return;
		}

		// Only artifact, equipment and avatar items get a grade icon; the others hide it.
		if (_data.p_is_artifact || _data.p_is_equip_item || _data.p_is_avatar)
		{
			_grade.spriteName = fcItemInfo.GetGradeSpriteName(_data.p_item_grade, _data.p_item_type);
			_grade.MakePixelPerfect();
		}
		else
		{
			_grade.gameObject.SetActive(false);
		}

		_type.spriteName = "ArtifactType_" + _data.p_item_artifact_type.ToString();
		fcUIManager.Instance.CreateTexture(_tex, _data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

		string name = fcItemManager.GetItemGradeColorString(_data.p_item_grade, _data.p_is_avatar) + _data.p_name;
		if (data.p_is_stackable)
		{
			name += ("(x" + fcGameText.Instance.GetNumberComma(cnt) + ")");
		}
		fcUIManager.Instance.SetUILabel(gameObject, "NameLabel", name);

		if (_effect != null)
		{
			fcEffectManager.Instance.DestroyEffect(_effect);
		}

		if (fcUIManager.Instance.p_shop_ui.p_reward_shop_data != null)
		{
			// The shop entry's _icon is used first; when it is empty, _icon_r is loaded without
			// transparency instead.
			if (fcUIManager.Instance.p_shop_ui.p_reward_shop_data._icon != string.Empty)
			{
				fcUIManager.Instance.CreateTexture(_box, fcUIManager.Instance.p_shop_ui.p_reward_shop_data._icon, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
			}
			else
			{
				fcUIManager.Instance.CreateTexture(_box, fcUIManager.Instance.p_shop_ui.p_reward_shop_data._icon_r, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
			}

			_box.MakePixelPerfect();
		}

		// Grades other than these three get no closed-box effect.
		if (_data.p_item_grade == fcE_ITEM_GRADE.Grade_R)
		{
			if (_data.p_is_avatar)
			{
				_effect = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShopArtifactGameble_4, gameObject, 120);
			}
			else
			{
				_effect = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShopArtifactGameble_4, gameObject, 120);
			}
		}
		else if (_data.p_item_grade == fcE_ITEM_GRADE.Grade_SR)
		{
			if (_data.p_is_avatar)
			{
				_effect = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShopAvartaGameble_5, gameObject, 120);
			}
			else
			{
				_effect = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShopArtifactGameble_5, gameObject, 120);
			}
		}
		else if (_data.p_item_grade == fcE_ITEM_GRADE.Grade_SSR)
		{
			_effect = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShopArtifactGameble_6, gameObject, 120);
		}
		// MakePixelPerfect resizes the box to its texture; the saved localScale is then put back,
		// so only the widget size changes.
		Vector3 localScale = new Vector3();
		localScale = _box.transform.localScale;
		_box.MakePixelPerfect();
		_box.transform.localScale = localScale;

		// The reward icon stays hidden until OpenBox shows it.
		_go_reward.SetActive(false);
	}


	public void OpenBox()
	{
		if (_is_open == true)
		{
			return;
		}

		// Set before CheckAllOpen is called below, so that this box already counts as open.
		_is_open = true;

		if(_effect != null)
		{
			fcEffectManager.Instance.DestroyEffect(_effect);
		}

		if (_ani != null)
		{
			_ani.Play("ArtifactIcon_Ani");
		}

		if (_data.p_is_avatar)
		{
			fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShopAvartaGameble_open, gameObject, 100);
		}
		else
		{
			fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShopArtifactGameble_open, gameObject, 100);
		}

		_go_reward.SetActive(true);
		_box.gameObject.SetActive(false);

		if (fcUIManager.Instance.p_shop_ui.p_multi_artifact != null)
		{
			fcUIManager.Instance.p_shop_ui.p_multi_artifact.CheckAllOpen();
		}

		// The opening effect is chosen by grade, like the closed-box effect in Setdata.
		if (_data.p_item_grade == fcE_ITEM_GRADE.Grade_R)
		{
			_effect = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShopArtifactGameble_Open_4, gameObject, 120);
		}
		else if (_data.p_item_grade == fcE_ITEM_GRADE.Grade_SR)
		{
			_effect = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShopArtifactGameble_Open_5, gameObject, 120);
		}
		else if (_data.p_item_grade == fcE_ITEM_GRADE.Grade_SSR)
		{
			_effect = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShopArtifactGameble_Open_6, gameObject, 120);
		}
	}
}
