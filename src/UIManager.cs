/*
 * Two option-screen parts: one switches the game language, the other edits sound settings. For
 * language, ChangeLanguage passes a known enum value to _LanguageCheck, which remembers the old
 * language, sets the new one, shows loading and starts a text download. The download callback
 * hides loading and runs _SetLanguage, which reloads text and game data and restores the old
 * language if either reload fails. On success it saves the choice to user config, walks every
 * scene hierarchy calling ResetUILabel through reflection, and updates the flag marks. The sound
 * part copies saved values into its controls in ChangePart and only writes control changes back
 * after that first copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Option_Language : fcUIPart
{
    private fcUIM_Option_FlagScrollView _scroll;
    private fcE_LANGUAGE_TYPE _temp_language;

    /// <summary>
    /// _scroll is looked up only while it is still null, but Init runs on every call.
    /// </summary>
    override public void ChangePart()
    {
        if (_scroll == null)
            fcGameObject.FindComponent(gameObject, "Option_ScrollView", ref _scroll, false);
        _scroll.Init();
    }

    public override void ClosePart()
    {
    }

    public void ChangeLanguage(fcE_LANGUAGE_TYPE language)
    {
        // Acts only when language equals a defined enum member, so a value outside the enum, such
        // as a cast integer, does nothing.
        Array array = Enum.GetValues(typeof(fcE_LANGUAGE_TYPE));

        foreach (fcE_LANGUAGE_TYPE item in array)
        {
            if (item != language) continue;
            _LanguageCheck(language);
            break;
        }
    }

    /// <summary>
    /// Shows the mark on each flag whose _item_type matches Language and hides it on all the
    /// others.
    /// </summary>
    private void _ToggleOnOff( fcE_LANGUAGE_TYPE Language)
    {
        foreach (fcUIM_Option_FlagItem flag in _scroll.p_items)
        {
            if (flag._item_type == Language)
            {
                flag.p_mark.SetActive(true);
            }
            else
            {
                flag.p_mark.SetActive(false);
            }
        }
    }

    private void _ChangeChildLanguage(GameObject parent)
    {
        // Any component with a public method named ResetUILabel, such as fcUIM_Option_Sound, has
        // it invoked through reflection, so labels refresh without a shared interface.
        var components = parent.GetComponents<Component>();
        if (components.Length > 0)
        {
            foreach (var component in components)
            {
                if (component != null)
                {
                    var type = component.GetType();
                    var method = type.GetMethod("ResetUILabel");
                    if (method != null)
                    {
                        method.Invoke(component, null);
                    }
                }
            }
        }

        // Recurses depth-first so every descendant of parent is visited.
        foreach (Transform child in parent.transform)
        {
            _ChangeChildLanguage(child.gameObject);
        }
        
    }

    private void _LanguageCheck(fcE_LANGUAGE_TYPE Language)
    {
        // Choosing the language already in use shows a message instead of downloading.
        if (Language != minoNiaerviceType.LANGUAGE_TYPE) 
        {
            // The previous language is kept so _SetLanguage can restore it if a reload fails.
            _temp_language = minoNiaerviceType.LANGUAGE_TYPE;
            minoNiaerviceType.LANGUAGE_TYPE = Language;
            fcSingleton<fcUIManager>.Instance.p_loading.Show(true, false, 60f);
            fcVersionInfo.Info_GameTextDown(_SetLanguageCallback);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Option_Language_Same", fcE_MESSAGE_BOX_TYPE.CANCEL, null);
        }
    }

    /// <summary>
    /// On either failure path this restores the previous language, refreshes resources again and
    /// shows an error, then returns before user config or any label is touched.
    /// </summary>
    private void _SetLanguage()
    {
        fcSingleton<fcResourceManager>.Instance.Refresh();
        var str = string.Empty;
        var bRet = fcSingleton<fcGameText>.Instance.ReloadText(ref str);
        if (!bRet)
        {
            minoNiaerviceType.LANGUAGE_TYPE = _temp_language;
            fcSingleton<fcResourceManager>.Instance.Refresh();

            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_TextDownFailed", fcE_MESSAGE_BOX_TYPE.OK, null);
            return;
        }

        // Game data text is loaded only after the game text reload has succeeded.
        bRet = fcSingleton<fcDataManager>.Instance.LoadGameDataText();
        if (!bRet)
        {
            minoNiaerviceType.LANGUAGE_TYPE = _temp_language;
            fcSingleton<fcResourceManager>.Instance.Refresh();

            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_TextDownFailed", fcE_MESSAGE_BOX_TYPE.OK, null);
            return;
        }

        fcSingleton<fcResourceManager>.Instance.Refresh();

        // The language reaches user config only after both reloads succeed.
        fcSingleton<fcUserConfig>.Instance._option_info._language = minoNiaerviceType.LANGUAGE_TYPE;

        List<GameObject> parents = new List<GameObject>();
        // Only objects without a parent are collected, so each hierarchy is walked once from its
        // root.
        GameObject[] gameObjects = GameObject.FindObjectsOfType<GameObject>();
        foreach (var item in gameObjects)
        {
            if (item.transform.parent == null)
            {
                parents.Add(item);
            }
        }

        foreach (GameObject parent in parents)
        {
             _ChangeChildLanguage(parent);
        }

        _ToggleOnOff(minoNiaerviceType.LANGUAGE_TYPE);
        _scroll.UpdateLabel();
        fcSingleton<fcUIManager>.Instance.p_titlebar.SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_Option", true));
    }

    /// <summary>
    /// bError is not read here; _SetLanguage decides success from the results of the reloads.
    /// </summary>
    private void _SetLanguageCallback(fcDownInfo downInfo, bool bError)
    {
        fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false, 10f);
        _SetLanguage();
        fcSingleton<fcLocalFileManager>.Instance.DataSave(downInfo);
    }
}

public class fcUIM_Option_Sound : fcUIPart
{
    UISlider _BgSlider;
    UISlider _EffSlider;
    UIToggle _MuteToggle;

    /// <summary>
    /// Stays false until the first ChangePart, so onChange events raised while values load into the
    /// controls do not write back to config.
    /// </summary>
    private bool _setting;

    void Awake()
    {
        fcGameObject.FindComponent(gameObject, "BgSlider", ref _BgSlider, false);
        fcGameObject.FindComponent(gameObject, "EffSlider", ref _EffSlider, false);
        fcGameObject.FindComponent(gameObject, "MuteToggle", ref _MuteToggle, false);

        // Both sliders share one handler, which stores and applies both volumes whenever either
        // slider moves.
        _BgSlider.onChange.Add(new EventDelegate(SoundValueChange));
        _EffSlider.onChange.Add(new EventDelegate(SoundValueChange));
        _MuteToggle.onChange.Add(new EventDelegate(SoundMute));
        // Sets the labels once on load. The language part calls it again after a language change.
        ResetUILabel();
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Frame_Label", "GT_Option_Quality_Frame", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "BackgroundSound_Label", "GT_Option_BackgroundSound", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "EffectSound_Label", "GT_Option_EffectSound", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "SoundMute_Label", "GT_Option_SoundMute", true);
    }

    override public void ChangePart()
    {
        _SetOption();
        _setting = true;
    }

    public override void ClosePart()
    {
    }
    
    public void SoundValueChange()
    {
        if (_setting != true)
            return;

        // The config is updated first and the sound manager is then given the same slider values.
        fcSingleton<fcUserConfig>.Instance._option_info._background_sound = _BgSlider.value;
        fcSingleton<fcUserConfig>.Instance._option_info._effect_sound = _EffSlider.value;
        fcSingleton<fcSoundManager>.Instance.SetVolume(_BgSlider.value, _EffSlider.value);
    }

    public void SoundMute()
    {
        if (_setting != true)
            return;

        fcSingleton<fcUserConfig>.Instance._option_info._sound_mute = _MuteToggle.value;
        fcSingleton<fcSoundManager>.Instance.SetMute(_MuteToggle.value);
    }

    private void _SetOption()
    {
        // Assigning these values can raise the onChange handlers, which the _setting check blocks
        // on the first call.
        _BgSlider.value = fcSingleton<fcUserConfig>.Instance._option_info._background_sound;
        _EffSlider.value = fcSingleton<fcUserConfig>.Instance._option_info._effect_sound;
        _MuteToggle.value = fcSingleton<fcUserConfig>.Instance._option_info._sound_mute;
    }
}
