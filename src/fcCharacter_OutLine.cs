/*
 * Adds and removes an outline or a silhouette material as an extra material slot on every active
 * SkinnedMeshRenderer under a target. Each Enable call builds one material and appends it to
 * renderers that lack it, recognised by a name marker. The matching Disable call drops every
 * material whose name contains that marker. Outline and silhouette use separate markers, so both
 * can be on one renderer at once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色外框者色(相片模式與method與GUIDraw相容性存在問題)
/// </summary>
public class fcCharacter_OutLine
{
    //設置名稱id
    private static int _scale_id = Shader.PropertyToID("_line_scale");
    //其他陰影用材質和shader
    private static Shader _outline_shader = Shader.Find("FC_Character/FX_CharacterOutline");
    private static Shader _silhouette_shader = Shader.Find("FC_Character/FX_CharacterSilhouette");
    private static string _outline_name = "Outline_Material";
    private static string _silhouette_name = "Silhouette_Material";


    /// <summary>
    /// 開啟外框特效
    /// scale_valse : 外框縮放係數
    /// color : 外框的顏色
    /// 
    /// 此功能在相片模式和method與GUIDraw相容性存在問題
    /// </summary>
    /// <param name="taget"></param>
    /// <param name="color"></param>
    /// <param name="scale_valse"></param>
    public static void EanbleOutLine(GameObject taget, Color color, float scale_valse = 0.0015f)
    {
        //檢查目標是否存在
        if (taget == null)
            return;

        //創建一個材質 給陰影和外框用
        Material outline_material = new Material(_outline_shader);
        // The name is the marker that both the duplicate check and DisableOutLine look for.
        outline_material.name = _outline_name;
        outline_material.color = color;
        // The scale, 0.0015 by default, goes to the shader's "_line_scale" property.
        outline_material.SetFloat(_scale_id, scale_valse);

        //取得渲染部分
        SkinnedMeshRenderer[] parts = taget.GetComponentsInChildren<SkinnedMeshRenderer>();

        // Reset per renderer; true means no outline material was found, so one is appended.
        bool is_enable;
        //遍歷渲染部分
        foreach (SkinnedMeshRenderer part in parts)
        {
            //是否存在外框材質
            is_enable = true;
            //插入新的材質球於陣列後.不能直接將材質當作參考資料加入陣列
            List<Material> lst_ms = new List<Material>(part.materials);
            foreach (Material ms in part.materials)
            {
                // Contains is used rather than equality because materials read from a renderer are
                // instance copies whose names Unity extends with " (Instance)".
                if (ms.name.Contains(_outline_name))
                {
                    is_enable = false;
                    break;
                }
            }

            if (is_enable)
            {
                lst_ms.Add(outline_material);
                // The array must be assigned back; the materials getter returns a copy, so
                // changing it alone would not reach the renderer.
                part.materials = lst_ms.ToArray();
            }
        }
    }

    /// <summary>
    /// 關閉外框特效
    /// 
    /// 此功能可用於特效、演算法
    /// </summary>
    public static void DisableOutLine(GameObject taget)
    {
        //檢查目標是否存在
        if (taget == null)
            return;

        //取得渲染部分
        SkinnedMeshRenderer[] parts = taget.GetComponentsInChildren<SkinnedMeshRenderer>();

        //遍歷渲染部分
        foreach (SkinnedMeshRenderer part in parts)
        {
            //移除材質球中包含外框的材質
            List<Material> lst_ms = new List<Material>();
            foreach (Material ms in part.materials)
            {
                if (ms.name.Contains(_outline_name)==false)
                {
                    lst_ms.Add(ms);
                }
            }
            // Assigned even when nothing was removed; a renderer whose only materials were
            // outlines ends with none.
            part.materials = lst_ms.ToArray();
        }
    }

    /// <summary>
    /// 開啟陰影
    /// color : 陰影顏色
    /// 
    /// 此功能在相片模式和method與GUIDraw相容性存在問題
    /// </summary>
    public static void EanbleSilhouette(GameObject taget, Color color)
    {
        //檢查目標是否存在
        if (taget == null)
            return;

        // One material per call is shared by all renderers of this target; it sets color only,
        // with no scale.
        Material silhouette_material = new Material(_silhouette_shader);
        silhouette_material.name = _silhouette_name;
        silhouette_material.color = color;

        //取得渲染部分
        SkinnedMeshRenderer[] parts = taget.GetComponentsInChildren<SkinnedMeshRenderer>();

        bool is_enable;
        //遍歷渲染部分
        foreach (SkinnedMeshRenderer part in parts)
        {
            //是否存在外框材質
            is_enable = true;
            //插入新的材質球於陣列後.不能直接將材質當作參考資料加入陣列
            List<Material> lst_ms = new List<Material>(part.materials);
            foreach (Material ms in part.materials)
            {
                // Same name-marker test as the outline; a renderer that has an outline still gets
                // a silhouette, appended after its existing slots.
                if (ms.name.Contains(_silhouette_name))
                {
                    is_enable = false;
                    break;
                }
            }

            if (is_enable)
            {
                lst_ms.Add(silhouette_material);
                part.materials = lst_ms.ToArray();
            }
        }
    }

    /// <summary>
    /// 關閉陰影
    /// 
    /// 此功能適用於演算法
    /// </summary>
    public static void DisableSilhouette(GameObject taget)
    {
        //檢查目標是否存在
        if (taget == null)
            return;

        //取得渲染部分
        SkinnedMeshRenderer[] parts = taget.GetComponentsInChildren<SkinnedMeshRenderer>();

        //遍歷渲染部分
        foreach (SkinnedMeshRenderer part in parts)
        {
            //移除材質球中包含外框的材質
            List<Material> lst_ms = new List<Material>();
            foreach (Material ms in part.materials)
            {
                if (ms.name.Contains(_silhouette_name) == false)
                {
                    lst_ms.Add(ms);
                }
            }
            // Removes only silhouette materials, leaving any outline in place.
            part.materials = lst_ms.ToArray();
        }
    }
}
