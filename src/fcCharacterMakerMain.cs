/*
 * Serves as a character viewer. Awake initializes the resource manager and loads its start
 * bundles. On mouse release, a ray from the main camera picks an object that has an Animation
 * component. The first pick of an object creates a cached fcCharacterRenderUI, adds an
 * fcAnimationController if one is missing and makes that object the player hero's GameObject;
 * later picks only switch the selection. OnGUI draws the selected panel starting at y=10.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcCharacterMakerMain : MonoBehaviour
{
    // Draw 캐릭터 UI 계산
    fcCharacterRenderUI _selectRenderUI = null;
    /// <summary>
    /// Holds one panel per picked object, so each keeps its selected animation and slider state
    /// across reselection.
    /// </summary>
    Dictionary<GameObject, fcCharacterRenderUI> m_mapCharacterUI = new Dictionary<GameObject, fcCharacterRenderUI>();

    void Awake()
    {
        fcSingleton<fcResourceManager>.Instance.Init();
        fcSingleton<fcResourceManager>.Instance.LoadStartBundles();
    }

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayHit = new RaycastHit();

            if (false == Physics.Raycast(ray, out rayHit, Mathf.Infinity))
                return;

            // The Animation component must sit on the collider's own GameObject.
            if (rayHit.collider.gameObject.GetComponent<Animation>() == null)
                return;

            if (false == m_mapCharacterUI.ContainsKey(rayHit.collider.gameObject))
            {
                // 새로 생성
                fcCharacterRenderUI _draw_char = new fcCharacterRenderUI(rayHit.collider.gameObject);
                m_mapCharacterUI.Add(rayHit.collider.gameObject, _draw_char);
                _selectRenderUI = _draw_char;

                fcAnimationController _anim_controller = rayHit.collider.gameObject.GetComponent<fcAnimationController>();

                if( null == _anim_controller)
                    rayHit.collider.gameObject.AddComponent<fcAnimationController>();

                // Only the first pick of an object assigns the hero; picking a cached object again
                // does not.
                fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject = rayHit.collider.gameObject;
            }
            else
            {
                // 선택된 캐릭터 변경
                _selectRenderUI = m_mapCharacterUI[rayHit.collider.gameObject];
            }
        }
    }

    void OnGUI()
    {
        if (_selectRenderUI == null)
            return;

        float fStartGUIY = 10.0f;
        _selectRenderUI.RenderUI(fStartGUIY);
    }
}
