/*
 * Plain records for rows of the two effect sheets that fcEffectManager loads and indexes by enum
 * value.
 */
using UnityEngine;

public class fcEffectListInfo
{
    public fcE_GAMESCENE_TYPE load_scene;
    public string file_name = string.Empty;
}

public class fcAbnormalEffctInfo
{
    public string buff_effect = string.Empty;
    public string icon = string.Empty;
    public fcEffectMarker.eMarkingPosition pos = fcEffectMarker.eMarkingPosition.Top;
}
