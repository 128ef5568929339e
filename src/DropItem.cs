/*
 * Drives a drop icon that tweens toward the drop box. Awake prepares a one-shot TweenPosition and
 * leaves it disabled. OnFinished hides the icon, asks the battle UI to play the drop-box animation
 * for the remembered _grade, and destroys any attached effect. GetIcon maps an item key to a
 * sprite name and records the item grade as it goes.
 */
using UnityEngine;

public class fcUIB_DropItemData
{
    public fcCharacter target;
    public int key;
    public int index;
    public bool get_item = true;
}

public class fcUIB_DropItem : fcUIInstant 
{
    TweenPosition _tp;
    UISprite _icon;
    fcE_ITEM_GRADE _grade;

    fcEffectObject _effect;

    void Awake()
    {
        fcGameObject.FindComponent<UISprite>(this.gameObject, "Icon", ref _icon);
        _tp = this.gameObject.GetComponent<TweenPosition>();
        _tp.style = UITweener.Style.Once;
        _tp.enabled = false;
    }


    void OnEnable()
    {
    }

    public override void SetData(object data)
    {
    }

    void OnFinished()
    {
        this.gameObject.SetActive(false);
        fcSingleton<fcUIManager>.Instance.p_battle_ui.DropBoxAni(_grade);

        if (_effect != null)
        {
            Object.Destroy(_effect.gameObject);
            _effect = null;
        }
    }
    
    private string GetIcon(int key)
    {
        // Key 0 maps to the gold icon without a data lookup and leaves _grade unchanged.
        if (key == 0) // 골드
        {
            return "Icon_03";
        }

        fcDataInfoItem dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(key, fcE_DATAINFO_TYPE.Item);

        if (dataInfo == null)
            return string.Empty;

        // Only equipment gets an icon; any other item found still updates _grade but returns an
        // empty name.
        _grade = dataInfo.p_item_grade;

        if (dataInfo.p_item_type == fcE_ITEM_TYPE.Equip)
            return "Icon_01";

        return string.Empty;
    }
}
