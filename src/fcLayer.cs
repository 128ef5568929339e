using UnityEngine;

/// <summary>
/// Layer numbers and layer masks by the names of the project's layer table. Layer properties give a
/// layer number; p_pick_* and p_mask_* give a mask for raycasts and cameras.
/// </summary>
public class fcLayer : fcSingleton<fcLayer>
{
    public int p_default { get { return LayerMask.NameToLayer("Default"); } }
    public int p_character { get { return LayerMask.NameToLayer("Character"); } }
    public int p_boss { get { return LayerMask.NameToLayer("Boss"); } }
    public int p_not_picking { get { return LayerMask.NameToLayer("NotPicking"); } }
    public int p_terrain { get { return LayerMask.NameToLayer("Terrain"); } }
    public int p_back_ground { get { return LayerMask.NameToLayer("BackGround"); } }
    public int p_ui_cut_scene { get { return LayerMask.NameToLayer("UI_CutScene"); } }

    /// <summary>Ground colliders that picking and placement rays hit.</summary>
    public int p_pick_terrain { get { return LayerMask.GetMask("PickTerrain"); } }
    /// <summary>Ground and pickable characters.</summary>
    public int p_pick_all { get { return LayerMask.GetMask("PickTerrain", "Character", "Boss"); } }
    /// <summary>Every character layer, pickable or not.</summary>
    public int p_mask_character_all { get { return LayerMask.GetMask("Character", "Boss", "NotPicking"); } }
    /// <summary>Objects hidden when they stand between the camera and a character.</summary>
    public int p_mask_hide_object { get { return LayerMask.GetMask("HideObject"); } }
    /// <summary>Objects the camera moves in front of.</summary>
    public int p_mask_evasion_object { get { return LayerMask.GetMask("EvasionObject"); } }
    /// <summary>The world without characters and UI, for the screen texture camera.</summary>
    public int p_mask_render_cam { get { return LayerMask.GetMask("Default", "Terrain", "BackGround"); } }
    /// <summary>Where a decal is placed.</summary>
    public int p_mask_pick_decal { get { return LayerMask.GetMask("PickTerrain"); } }
    /// <summary>Colliders a decal is projected on.</summary>
    public int p_mask_decal { get { return LayerMask.GetMask("Decal"); } }
}
