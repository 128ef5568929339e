/*
 * Shows one floating combat number or status word over a character. SetData picks the text, colour
 * and scale from the damage type and from whether the target is the player's own hero, and
 * UpdateUI then places it on screen. When an Animator child exists, SetData starts the pop
 * animation and schedules DestroyDamage after 1.7 seconds. DestroyDamage hides the object and
 * hands p_index back to the battle UI's damage manager. _add_pos holds a per-popup screen offset
 * that UpdateUI applies mirrored for the player's hero.
 */
using UnityEngine;

/// <summary>
/// Payload for fcUIB_DamageUI.SetData: damage is the amount shown and eType selects the formatting
/// branch.
/// </summary>
public class fcUIB_DamageInfo
{
    public fcCharacter target;
    public int damage;
    public fcE_DAMAGE_TYPE eType;

    public bool is_skill;
}

public class fcUIB_DamageUI : fcUIInstant
{
    /// <summary>
    /// Kept so UpdateUI can follow the character; Clear nulls it, after which UpdateUI does
    /// nothing.
    /// </summary>
    public fcCharacter _target;
    
    private static Color _DAMAGE = Color.white;
    private static Color _TAKE_DAMAGE = Color.red;
    private static Color _HEAL = Color.green;
    private static Color _GOLD = new Color(254.0f / 255.0f, 182.0f / 255.0f, 0.0f / 255.0f);
    private static Color _CRITICAL = new Color(255.0f / 255.0f, 255.0f / 255.0f, 0.0f / 255.0f);
    private static Color _INVINCIBLE = new Color(0.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);


    UILabel _Damage;
    UISprite _sprite;
    /// <summary>
    /// Local-space offset that is added to the popup position for other characters and subtracted
    /// for the player's hero. SetData zeroes x and y before each use.
    /// </summary>
    public Vector3 _add_pos = Vector3.zero;

    void Awake()
    {
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Damage", ref _Damage);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "Sprite", ref _sprite);
    }

    // Time of Creation.
    public override void SetData(object data)
    {
        fcUIB_DamageInfo info = data as fcUIB_DamageInfo;

        // A hidden target gets no popup: the object is released at once and nothing else is set
        // up.
        if (info.target.IsAbnormalState(fcE_ABNORMAL_TYPE.Hide))
        {
            DestroyDamage();
            return;
        }

        this.gameObject.SetActive(true);
        _target = info.target;

        _Damage.effectStyle = UILabel.Effect.Outline;
        _Damage.effectColor = Color.black;

        _Damage.text = string.Empty;
        _Damage.color = Color.white;

        // True when the target is the player's own hero. For the types that leave change_color
        // set, this later turns the text red.
        bool my_damage = false;
        if (_target.p_battle_uid == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid)
        {
            my_damage = true;
        }

        this.transform.localScale = new Vector3(1f, 1f, 1f);


        Vector3 normal_damage = new Vector3(1.0f, 1.0f, 1.0f);
        Vector3 attribute_damage = new Vector3(0.6f, 0.6f, 0.6f);
        Vector3 my_normal_damage = new Vector3(1.0f, 1.0f, 1.0f);
        Vector3 critical_damage = new Vector3(1.5f, 1.5f, 1.5f);
        Vector3 gold_damage = new Vector3(1.3f, 1.3f, 1.3f);

        bool is_critical = false;
        // Every critical variant, including the status-damage criticals, is enlarged to 1.5. The
        // attribute branches below keep this scale because they only shrink non-critical hits.
        if (info.eType == fcE_DAMAGE_TYPE.Critical || info.eType == fcE_DAMAGE_TYPE.PoisonCritical
            || info.eType == fcE_DAMAGE_TYPE.BleedingCritical || info.eType == fcE_DAMAGE_TYPE.BurnCritical
            || info.eType == fcE_DAMAGE_TYPE.CurseCritical)
        {
            is_critical = true;
            this.transform.localScale = critical_damage;
        }

        // Reset because the jitter below adds with +=; without this a reused popup would keep
        // drifting further each time.
        _add_pos.x = _add_pos.y = 0.0f;

        Animator ani = this.gameObject.GetComponentInChildren<Animator>();
        if (ani != null)
        {
            // The gold icon sprite is hidden here and only re-enabled by the Gold branch further
            // down.
            _sprite.gameObject.SetActive(false);
            if (info.eType == fcE_DAMAGE_TYPE.Gold)
                ani.Play("GoldUI_Ani");
            else
            {
                ani.Play("DamageUI_Ani");
                // Non-gold popups are handed to the damage manager to be shifted up, then jittered
                // horizontally by up to 25 units. For example, +12 moves the popup 12 right for an
                // enemy and 12 left for the player's hero.
                fcSingleton<fcUIManager>.Instance.p_battle_ui.p_damageUIMgr.PositionUp(this);
                _add_pos.x += Random.Range(-25.0f, 25.0f);
            }

            Invoke("DestroyDamage", 1.7f);
        }

        

        // Stays true for Normal, Critical, Miss, Invincible, Immunity and any type not handled
        // below. Those types are recoloured red at the end when the player's hero is the target.
        bool change_color = true;
        
        if (info.eType == fcE_DAMAGE_TYPE.Normal)
        {
            if (my_damage)
            {
                this.transform.localScale = my_normal_damage;
            }
            else
            {
                this.transform.localScale = normal_damage;
                _Damage.color = _DAMAGE;
            }
            _Damage.text = info.damage.ToString();
        }
        // 치명타 출력 .
        else if (info.eType == fcE_DAMAGE_TYPE.Critical)
        {
      
            _Damage.effectStyle = UILabel.Effect.Outline;
            _Damage.text = fcSingleton<fcGameText>.Instance.GetText("GT_Critical") + " ";
            _Damage.text += info.damage.ToString();
            _Damage.color = _CRITICAL;
        }
        // 회피
        else if (info.eType == fcE_DAMAGE_TYPE.Miss)
        {
            _Damage.text = fcSingleton<fcGameText>.Instance.GetText("GT_Miss");
            _Damage.color = _DAMAGE;
        }
        else if(info.eType == fcE_DAMAGE_TYPE.Invincible)
        {
            _Damage.text = fcSingleton<fcGameText>.Instance.GetText("GT_Invincible");
            _Damage.color = _INVINCIBLE;
        }
        // 속성 데미지 ( 독 )
        else if (info.eType == fcE_DAMAGE_TYPE.Poison
            || info.eType == fcE_DAMAGE_TYPE.PoisonCritical)
        {
            change_color = false;
            
            // The text was cleared earlier, so += builds it up from empty: an NGUI colour tag
            // first, then the critical word, the emoticon and the amount.
            _Damage.text += "[9ecf47]";
            _Damage.text += _GetAttributeDamageString(info.damage, is_critical, my_damage, fcE_EMOTICON_TYPE.Poison);

            if (is_critical == false)
                this.transform.localScale = attribute_damage;
        }
        // 속성 데미지 ( 출혈 )
        else if (info.eType == fcE_DAMAGE_TYPE.Bleeding
                || info.eType == fcE_DAMAGE_TYPE.BleedingCritical)
        {
            change_color = false;
            _Damage.text += "[ff5d5d]";
            _Damage.text += _GetAttributeDamageString(info.damage, is_critical, my_damage, fcE_EMOTICON_TYPE.Blood);

            if (is_critical == false)
                this.transform.localScale = attribute_damage;
        }
        // 속성 데미지 ( 화상 )
        else if (info.eType == fcE_DAMAGE_TYPE.Burn
                || info.eType == fcE_DAMAGE_TYPE.BurnCritical)
        {
            change_color = false;
            _Damage.text += "[Ffa53c]";
            _Damage.text += _GetAttributeDamageString(info.damage, is_critical, my_damage, fcE_EMOTICON_TYPE.Burn);

            if (is_critical == false)
                this.transform.localScale = attribute_damage;
        }
        // 속성 데미지 ( 저주 )
        else if (info.eType == fcE_DAMAGE_TYPE.Curse
                || info.eType == fcE_DAMAGE_TYPE.CurseCritical)
        {
            change_color = false;
            _Damage.text += "[c470ff]";
            _Damage.text += _GetAttributeDamageString(info.damage, is_critical, my_damage, fcE_EMOTICON_TYPE.Curse);

            if (is_critical == false)
                this.transform.localScale = attribute_damage;
        }
        // 면역
        else if(info.eType == fcE_DAMAGE_TYPE.Immunity)
        {
            _Damage.text = fcSingleton<fcGameText>.Instance.GetText("GT_Immunity");
            _Damage.color = _DAMAGE;
        }
        else if(info.eType == fcE_DAMAGE_TYPE.PlusHp)
        {
            change_color = false;
            _Damage.color = _HEAL;
            _Damage.text = info.damage.ToString();
        }
        else if (info.eType == fcE_DAMAGE_TYPE.PlusMana)
        {
            change_color = false;
            _Damage.color = _INVINCIBLE;
            _Damage.text = info.damage.ToString();
        }
        else if (info.eType == fcE_DAMAGE_TYPE.Gold)
        {
            // Gold uses scale 1.3 and the gold colour, and adds "+" only for positive amounts. So
            // 250 reads "+250" while 0 reads "0".
            change_color = false;
            this.transform.localScale = gold_damage;
            _Damage.color = _GOLD;
            _Damage.text = string.Empty;
            if (info.damage > 0)
            {
                _Damage.text = "+";
            }
            _Damage.text += info.damage.ToString();
            // 스프라이트 옵셋.
            _sprite.gameObject.SetActive(true);
            // Places the coin sprite half the printed text width to the left; a label 80 wide puts
            // it at x = -40. printedSize here reflects the text set just above.
            _sprite.gameObject.transform.localPosition = new Vector3(-(_Damage.printedSize.x * 0.5f), 0.0f, 0.0f);
        }

        // Final override: for the player's own hero, types that kept change_color (such as a
        // Normal hit) show red instead of white or critical yellow.
        if (change_color == true && my_damage)
        {
            _Damage.color = _TAKE_DAMAGE;
        }

        // Positions the popup over the target as soon as it is set up.
        UpdateUI();
    }

    /// <summary>
    /// Builds the coloured body for status damage. For a critical poison hit of 120 on the player's
    /// hero, the result is the critical word, a space, the poison emoticon, a space, then
    /// "[ff0000]120[-]". The closing [-] ends the red; without my_damage it ends the caller's
    /// attribute colour tag instead.
    /// </summary>
    private string _GetAttributeDamageString(int damage, bool is_critical, bool my_damage, fcE_EMOTICON_TYPE emoticon_type)
    {
        string damage_string = string.Empty;
        if (is_critical)
        {
            damage_string += fcSingleton<fcGameText>.Instance.GetText("GT_Critical") + " ";
        }

        damage_string += fcSingleton<fcUIManager>.Instance.GetEmoticon(emoticon_type) + " ";

        if (my_damage)
            damage_string += "[ff0000]";

        damage_string += damage.ToString();
        damage_string += "[-]";

        return damage_string;
    }

    /// <summary>
    /// Converts a world anchor to a screen position via GetWP2SP, then applies _add_pos to
    /// localPosition. The anchor is the transform position for the player's hero, and p_fHeightSize
    /// + 0.7 above it for other characters. A character without a GameObject uses 1.5 above
    /// p_Position.
    /// </summary>
    public override void UpdateUI()
    {
        if (_target == null)
        {
            return;
        }

        Vector3 pos;
        pos = new Vector3();
        if (_target.m_GameObject != null)
        {
            if (_target.p_battle_uid == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid)
            {
                pos = new Vector3(_target.m_GameObject.transform.position.x,
                    _target.m_GameObject.transform.position.y,
                    _target.m_GameObject.transform.position.z);
            }
            else
            {
                pos = new Vector3(_target.m_GameObject.transform.position.x,
                   _target.m_GameObject.transform.position.y + _target.p_fHeightSize + 0.7f,
                   _target.m_GameObject.transform.position.z);
            }
        }
        else
        {
            pos = new Vector3(_target.p_Position.x,
                      _target.p_Position.y + 1.5f,
                      _target.p_Position.z);
        }

        this.transform.position = fcSingleton<fcUIManager>.Instance.GetWP2SP(pos);
        // The mirrored offset makes the player's popups jitter the opposite way from enemy popups.
        if (_target.p_battle_uid == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid)
        {
            this.transform.localPosition -= _add_pos;
        }
        else
        {
            this.transform.localPosition += _add_pos;
        }
    }

    /// <summary>
    /// Called by Invoke from SetData, or directly when the target is hidden. It deactivates the
    /// popup and returns this slot to the damage manager by p_index.
    /// </summary>
    public void DestroyDamage()
    {
        this.gameObject.SetActive(false);
        fcSingleton<fcUIManager>.Instance.p_battle_ui.p_damageUIMgr.Delete(p_index);
    }

    public override void Clear()
    {
        _target = null;
    }
}
