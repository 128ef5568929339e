/*
 * Base behaviour for a step-by-step tutorial built from child objects named "Step" plus a number.
 * A subclass stores its first step's callbacks with SetStartFunc, and StartTutorial hands them to
 * the tutorial manager. Each ChangeStep hides the current step and raises the step number. After a
 * delay it shows the matching child, runs the start callback and installs the per-frame update
 * callback. The tutorial ends through a completion request sent with p_key. FindUI and
 * CheckMission send that request themselves when a needed object is missing or an earlier mission
 * is uncleared.
 */
using UnityEngine;
using System.Collections;

public class fcUITutorial : MonoBehaviour
{
    public int p_key { get { return _key; } set { _key = value; } }
    public GameObject p_go_step { get { return _go_step; } }
    /// <summary>
    /// Looked up lazily. While it stays null, each read repeats the lookup, and FindUI sends
    /// another completion request.
    /// </summary>
    public GameObject p_full_bg { 
        get { 
            if (_full_bg == null)
                _full_bg = FindUI(gameObject, "FullBG");
            return _full_bg; 
        } 
    }
    
    private int _key;
    protected int _part;
    protected int _step;
    protected GameObject _go_step;
    protected GameObject _full_bg;

    Callback _start_func;
    Callback _update_func;
    float _delay;

    const string _btn_skip = "UIT_Skip";
    fcUIT_Skip _skip;
    float _acc_time;
    bool _on_click;
    bool _make_button;

    /// <summary>
    /// Subclasses set this to false to keep the skip button from ever appearing.
    /// </summary>
    protected bool _show_skip_button = true;

    protected enum fcE_UI_TUTORIAL_STATE
    {
        Start,
        Stop,
    }

    void OnDisable()
    {
        StopCoroutine("C_ChangeStep");
        StopCoroutine("C_CloseTutorial");
    }

    /// <summary>
    /// The base class runs for every key; subclasses override this to decline some tutorials.
    /// </summary>
    public virtual bool IsRun(int tutorial_key)
    {
        return true;
    }

    /// <summary>
    /// Also caches FullBG here, because C_ChangeStep only re-activates it when the field is already
    /// set.
    /// </summary>
    protected void SetStartFunc(Callback start, Callback update = null, float delay = 0.0f)
    {
        if (_full_bg == null)
            _full_bg = FindUI(gameObject, "FullBG");
        _start_func = start;
        _update_func = update;
        _delay = delay;
    }

    public void StartTutorial()
    {
        // _step starts at 0 unless a subclass changes it, so this normally finds "Step0".
        _go_step = fcGameObject.FindChild(gameObject, "Step" + _step);
        NextStep(_start_func, _update_func, _delay);
    }

    /// <summary>
    /// The old step is hidden at once, and the number is raised before the delay. For example,
    /// leaving Step2 shows Step3 after 0.5 s by default.
    /// </summary>
    public void ChangeStep(Callback start, Callback update, float delay = 0.5f)
    {
        if (_go_step != null)
            _go_step.SetActive(false);
        _step++;
        StartCoroutine(C_ChangeStep(start, update, delay));
    }

    IEnumerator C_ChangeStep(Callback start, Callback update, float delay)
    {
        yield return StartCoroutine(fcCoroutineUtilities.WaitForRealTime(delay));

        // Deactivates every direct child, FullBG included, which is turned back on below.
        AllHide();

        var go = fcGameObject.FindChild(gameObject, "Step" + _step);
        // A missing step gets an empty placeholder under the previous step's parent and on its
        // layer. FocusUI and SetTip can then still attach to _go_step.
        if (go == null)
        {
            go = new GameObject();
            go.name = "Step" + _step;
            go.transform.parent = _go_step.transform.parent;
            go.transform.localScale = new Vector3(1, 1, 1);
            go.layer = _go_step.layer;
        }
        _go_step = go;
        _go_step.SetActive(true);

        if (_full_bg != null)
            p_full_bg.SetActive(true);

        if (start != null)
            start();

        _update_func = update;

        // Resets the skip timer for the new step and hides any skip button already made.
        _acc_time = 0.0f;
        _make_button = false;
        _on_click = false;
        if (_skip != null)
            _skip.Show(false);
    }

    void Update()
    {
        if (_update_func != null)
            _update_func();

        // Any touch or key press sets the flag that starts the skip timer.
        if (Input.touchCount > 0 || Input.anyKey)
            _on_click = true;

        // Time only builds up after the first input and until a button is made. For example, with
        // input at 0 s, the skip button appears once more than 10 s of frame time have passed.
        if(_on_click && !_make_button && _show_skip_button)
        {
            _acc_time += Time.deltaTime;

            if(_acc_time > 10.0f)
            {
                _make_button = true;
                _on_click = false;
                _skip = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIT_Skip>(gameObject.transform, _btn_skip, true);
                _skip.Show(true);
            }
        }
    }

    protected void EndTutorialReq(Callback cb = null)
    {
        fcSingleton<fcTutorialManager>.Instance.p_cb_end_tutorial = cb;
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_TutorialCompleteReq(p_key);
    }

    /// <summary>
    /// Also records p_key as the manager's delayed-removal key before sending the same request.
    /// </summary>
    protected void EndTutorialReq_Delay(Callback cb = null)
    {
        fcSingleton<fcTutorialManager>.Instance.p_delay_remove_key = p_key;
        EndTutorialReq(cb);
    }

    protected void AddMessage(string msg, Callback cb)
    {
        fcSingleton<fcUIManager>.Instance.p_talk_box.SetData(msg, cb, true, false, 0);
    }

    /// <summary>
    /// Start resets battle speed to Init, blocks network messages and plays the battle start UI;
    /// Stop reverses each of these.
    /// </summary>
    protected void SceneState(fcE_UI_TUTORIAL_STATE state)
    {
        if(state == fcE_UI_TUTORIAL_STATE.Start)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_SetBattleSpeedReq(fcE_BATTLE_SPEED_TYPE.Init);
            fcSingleton<fcTutorialManager>.Instance.p_stop_net_message = true;
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
                fcSingleton<fcUIManager>.Instance.p_battle_ui.PlayStartUI();
        }
        else if(state == fcE_UI_TUTORIAL_STATE.Stop)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_SetBattleSpeedReq(fcE_BATTLE_SPEED_TYPE.Stop);
            fcSingleton<fcTutorialManager>.Instance.p_stop_net_message = false;
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
                fcSingleton<fcUIManager>.Instance.p_battle_ui.StopStartUI();
        }
    }

    void AllHide()
    {
        foreach (Transform tf in gameObject.transform)
        {
            if (tf.gameObject.activeSelf)
                tf.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Searches direct children only and returns the first mission item whose name matches, or
    /// null.
    /// </summary>
    protected GameObject GetMissionItemObject(GameObject parent, string name)
    {
        foreach (Transform tf in parent.transform)
        {
            var item = tf.GetComponent<fcUIM_Mission_Item>();
            if(item == null)
                continue;

            if (item.p_info.mi.p_name == name)
                return item.gameObject;
        }

        return null;
    }
    
    protected GameObject GetMissionItemObject(GameObject parent, fcE_SUB_MISSION_TYPE sub_mission)
    {
        foreach (Transform tf in parent.transform)
        {
            var item = tf.GetComponent<fcUIM_Mission_Item>();
            if (item == null)
                continue;

            if (item.p_info.mi._sub_mission_type == sub_mission)
                return item.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Clones orgUI into the current step at the same world position and scale, on the step's
    /// layer. Its click is routed to this object, using the clone's name as the event name.
    /// </summary>
    protected GameObject FocusUI(GameObject orgUI, string name, bool selecting = true)
    {
        if (orgUI == null)
            return null;

        var go = GameObject.Instantiate(orgUI) as GameObject;
        go.name = name;
        go.transform.position = orgUI.transform.position;
        go.transform.parent = _go_step.transform;
        go.transform.localScale = orgUI.transform.localScale;
        NGUITools.SetLayer(go, _go_step.layer);

        // 드레그 뷰 우선으로 가짐.
        var dragview = go.GetComponent<UIDragScrollView>();
        if (dragview != null)
            GameObject.Destroy(dragview);
        fcUIEventButton.EventClick(go, gameObject, name, fcE_SOUND_TYPE.Button);
        
        if (selecting)
        {
            // A collider is added if missing, so the highlighted copy can receive clicks.
            if (go.GetComponent<Collider>() == null)
                NGUITools.AddWidgetCollider(go);
            Selecting(go);
        }

        return go;
    }

    /// <summary>
    /// The highlight's sprites are drawn 5 above the deepest sprite, texture or label in the
    /// target. For example, depths 3, 7 and 5 give 12; the search starts at 0, so all-negative
    /// depths give 5.
    /// </summary>
    protected GameObject Selecting(GameObject target)
    {
        var selecting = fcSingleton<fcUIManager>.Instance.CreateUI(target.transform, "UIT_Selecting");
        NGUITools.SetLayer(selecting, target.layer);
        var sprites = selecting.GetComponentsInChildren<UISprite>();

        var org_sprites = target.GetComponentsInChildren<UISprite>();
        int depth = 0;
        if (org_sprites.Length > 0)
        {
            foreach (var sprite in org_sprites)
            {
                if (depth < sprite.depth)
                    depth = sprite.depth;
            }
        }
        var textures = target.GetComponentsInChildren<UITexture>();
        if (textures.Length > 0)
        {
            foreach (var tex in textures)
            {
                if (depth < tex.depth)
                    depth = tex.depth;
            }
        }
        var labels = target.GetComponentsInChildren<UILabel>();
        if (labels.Length > 0)
        {
            foreach (var label in labels)
            {
                if (depth < label.depth)
                    depth = label.depth;
            }
        }

        foreach (var sprite in sprites)
        {
            sprite.depth = depth + 5;
        }

        return selecting;
    }

    /// <summary>
    /// Reuses the step's grid, or creates a centred one sized by cell_size. The clone and a
    /// description label are added to it, then it repositions.
    /// </summary>
    protected GameObject SetTip(GameObject orgUI, string text, Vector2 cell_size)
    {
        var grid = _go_step.GetComponentInChildren<UIGrid>();
        if (grid == null)
        {
            grid = NGUITools.AddChild<UIGrid>(_go_step);
            grid.pivot = UIWidget.Pivot.Center;
            grid.cellWidth = cell_size.x;
            grid.cellHeight = cell_size.y;
        }

        var go = GameObject.Instantiate(orgUI) as GameObject;
        go.transform.position = orgUI.transform.position;
        go.transform.parent = grid.transform;
        go.transform.localScale = orgUI.transform.localScale;
        NGUITools.SetLayer(go, _go_step.layer);
        NGUITools.AddWidgetCollider(go);

        var desc = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIT_Desc>(grid.transform, "UIT_DescUI", true);
        desc.SetText(text);

        grid.onReposition = OnReposition;
        grid.repositionNow = true;

        return go;
    }

    /// <summary>
    /// After layout, each child with a BoxCollider is moved by minus its collider centre. For
    /// example, a centre of (10,0,0) shifts that child 10 units left.
    /// </summary>
    void OnReposition()
    {
        var grid = _go_step.GetComponentInChildren<UIGrid>();
        foreach (Transform tf in grid.transform)
        {
            var box = tf.GetComponent<BoxCollider>();
            if (box != null)
                box.transform.localPosition -= box.center;
        }
    }

    /// <summary>
    /// Sequencing goes through the tutorial manager rather than straight to ChangeStep.
    /// </summary>
    protected void NextStep(Callback start, Callback update = null, float delay = 0.5f)
    {
        fcSingleton<fcTutorialManager>.Instance.NextStep(start, update, delay);
    }

    protected void NextStep(Callback start, float delay)
    {
        NextStep(start, null, delay);
    }

    public void CloseTutorial()
    {
        StartCoroutine(C_CloseTutorial());
    }

    /// <summary>
    /// Waits one frame before asking the manager to remove this tutorial.
    /// </summary>
    IEnumerator C_CloseTutorial()
    {
        yield return null;

        fcSingleton<fcTutorialManager>.Instance.Remove(p_key);
    }

    protected GameObject FindUI(GameObject parent, string ui)
    {
        GameObject go_ui = null;

        if (parent == null)
        {
            // GameObject.Find skips inactive objects. So a match with no children is deactivated,
            // and the search is repeated for another active object with that name.
            go_ui = GameObject.Find(ui);
            if (go_ui != null && go_ui.transform.childCount == 0)
            {
                go_ui.SetActive(false);
                go_ui = GameObject.Find(ui);
            }
        }
        else
            go_ui = fcGameObject.FindChild(parent, ui);

        // A missing UI ends the tutorial by sending the completion request.
        if (go_ui == null)
            EndTutorialReq();

        return go_ui;
    }

    /// <summary>
    /// Mission 1 always passes. Any later mission needs a grade on the previous mission at Normal
    /// difficulty; for example, mission 3 checks mission 2. Failing ends the tutorial and returns
    /// false.
    /// </summary>
    protected bool CheckMission(int stage, int mission)
    {
        if (mission <= 1)
            return true;

        if (fcSingleton<fcBattleRecordManager>.Instance.GetMissionGrade(stage, mission - 1, fcE_MISSION_DIFFICULTY_TYPE.Normal) == fcE_MISSION_CLEAR_GRADE.None)
        {
            EndTutorialReq();
            return false;
        }

        return true;
    }
}
