/*
 * Runs the options scene: a column of tabs switches between sound, gameplay, language, account and
 * display parts, and closing or backing out saves the settings and returns to the main scene.
 * Awake registers each part and places the tab buttons top-down with SetTabPostion, which moves a
 * shared y cursor down one tab height per call. A tab click calls the UI manager's ChangeScene
 * with this scene and a part id. _ChangeScene lights the Select marker whose parent is named after
 * that part's enum name. UpdateOption shows a loading indicator, waits a frame, saves, hides the
 * indicator and switches to main.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Option : fcUIScene
{
    /// <summary>
    /// Tab child names. They are also click names, and each one equals the fcE_UI_PART name it
    /// opens, which _SelectButton relies on when it matches Select markers by parent name.
    /// </summary>
    const string _tab_display = "GameQuality";
    const string _TabSound = "Sound";
    const string _TabGamePlay = "GamePlay";
    const string _TabLanguage = "Language";
    const string _TabAccount = "AccountLinking";
    const string _bg = "BlackBG";

    
    /// <summary>
    /// Layout cursor: each tab is placed at (_tab_x, _tab_y), and _tab_y then drops by _tab_height.
    /// </summary>
    float _tab_height = 124;
    float _tab_x = -570;
    float _tab_y = 398;
    fcUIM_Option_Language _language;
    List<GameObject> _select = new List<GameObject>();

    public fcUIM_Option_Language p_language
    {
        get { return _language; }
        set { _language = value; }
    }

    void Awake()
    {
        FindPart<fcUIM_Option_Sound>((int)fcE_UI_PART.Sound, "Option_Sound");
        FindPart<fcUIM_Option_Gameplay>((int)fcE_UI_PART.GamePlay, "Option_GamePlay");
        FindPart<fcUIM_Option_Language>((int)fcE_UI_PART.Language, "Option_Language");
        FindPart<fcUIM_Option_Account>((int)fcE_UI_PART.AccountLinking, "Option_Account");
        FindPart<fcUIM_Option_GameQuality>((int)fcE_UI_PART.GameQuality, "Option_GameQuality");

        fcGameObject.FindComponent<fcUIM_Option_Language>(base.gameObject, "Option_Language", ref _language);

        // Reset before placing so the tabs start at the top: display at 398, sound at 274,
        // gameplay at 150 and language at 26.
        _tab_y = 398;
        GameObject trans = fcUIEventButton.EventClick(base.gameObject, _tab_display);
        SetTabPostion( trans.transform );

        trans = fcUIEventButton.EventClick(base.gameObject, _TabSound );
        SetTabPostion(trans.transform);

        trans = fcUIEventButton.EventClick(base.gameObject, _TabGamePlay);
        SetTabPostion(trans.transform);

        trans = fcUIEventButton.EventClick(base.gameObject, _TabLanguage );
        SetTabPostion(trans.transform);
        // The language tab is placed but hidden, and the cursor is stepped back up one tab, so the
        // account tab takes its slot at 26 instead of -98.
        trans.SetActive(false);
        _tab_y += _tab_height;
        


        trans = fcUIEventButton.EventClick(base.gameObject, _TabAccount);
        SetTabPostion(trans.transform);

        
        // Background
        trans= fcUIEventButton.EventClick(base.gameObject, _bg );
      
        ResetUILabel();


        // Collects every child named Select; each one sits under a tab and is shown only for the
        // active tab.
        fcGameObject.FindChilds(base.gameObject, "Select", ref _select);
    }

    void SetTabPostion( Transform trans )
    {
        trans.localPosition = new Vector3(_tab_x, _tab_y, 0 );
        _tab_y -= _tab_height;
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Title_Label", "GT_Option");
        
        fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _TabSound, "GT_Option_Sound");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _TabGamePlay, "GT_Option_GamePlay");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _TabLanguage, "GT_Option_Language");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _TabAccount, "GT_Option_AccountLinking");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _tab_display, "GT_Option_Display");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Ver.Label", "ver." + fcVersionInfo.s_bundle_version, false);
    }

    public override void _ChangeScene(int iPartType)
    {
        // The part id is turned back into its enum name; for example (int)fcE_UI_PART.Sound gives
        // "Sound", which lights the Sound tab's marker.
        fcE_UI_PART eType = (fcE_UI_PART)iPartType;
        _SelectButton(eType.ToString());
    }

    public override void _CloseScene()
    {
        // Saving is started only while the scene object is active, because Unity cannot start a
        // coroutine on an inactive object.
        if (base.gameObject.activeSelf == true)
        {
            StartCoroutine(UpdateOption());
        }
    }

    public override bool OnBack()
    {
        // While the scene is active, back is consumed: the options are saved and the scene leaves
        // for main. Otherwise it returns false.
        if (base.gameObject.activeSelf == true)
        {
            StartCoroutine(UpdateOption());
            return true;
        }
        return false;
    }


    void Event_Click( string strName )
    {
        if( strName == _bg )
        {
            // A click on the dark backdrop behaves like back.
            OnBack();
        }
        else if(strName == _TabSound )
        {
            // Tabs switch parts through the UI manager's ChangeScene, passing this scene type and
            // the part id, rather than toggling parts here.
            fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Option, (int)fcE_UI_PART.Sound );
        }
        else if (strName == _TabGamePlay)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Option, (int)fcE_UI_PART.GamePlay);
        }
        else if( strName == _TabLanguage )
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Option, (int)fcE_UI_PART.Language);
        }
        else if (strName == _TabAccount)
        {
             fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Option, (int)fcE_UI_PART.AccountLinking);
        }
        else if( strName == _tab_display )
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Option, (int)fcE_UI_PART.GameQuality);
        }

    }


    void _SelectButton(string TabName)
    {
        foreach (var item in _select)
        {
            // A marker is active only when its parent's name equals TabName. A name that matches
            // no tab, such as None, hides every marker.
            item.SetActive( item.transform.parent.name == TabName );
        }
    }

    IEnumerator UpdateOption()
    {
        // The loading indicator is turned on a frame before the save so it can be drawn first.
        fcSingleton<fcUIManager>.Instance.p_loading.Show(true);
        yield return null;
        fcSingleton<fcUserConfig>.Instance.SaveOption();
        fcSingleton<fcUIManager>.Instance.p_loading.Show(false);
        // Leaving for main happens only after the save call has returned.
        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Main, (int)fcE_UI_PART.None);
    }
}
