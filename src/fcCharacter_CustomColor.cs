/*
 * Applies three colors to the "_CustomColor_R/G/B" properties of the materials on every active
 * SkinnedMeshRenderer under a target; a material lacking any of the three properties is skipped.
 */
using UnityEngine;

/// <summary>
/// 角色自訂義shader
/// </summary>
public class fcCharacter_CustomColor
{
    //設置名称id
    private static int _custom_color_r = Shader.PropertyToID("_CustomColor_R");
    private static int _custom_color_g = Shader.PropertyToID("_CustomColor_G");
    private static int _custom_color_b = Shader.PropertyToID("_CustomColor_B");

    /// <summary>
    /// 開啟區域色彩(此演算法請搭配fcShader_CustomColor)
    /// color_r : 所有shader中為"red"的顏色塊套用此色彩
    /// color_g : 所有shader中為"green"的顏色塊套用此色彩
    /// color_b : 所有shader中為"blue"的顏色塊套用此色彩
    /// 
    /// 此功能可用於設置角色隊伍顏色
    /// </summary>
    public static void SetColor(GameObject taget, Color color_r,Color color_g,Color color_b)
    {
        //檢查目標是否存在
        if (taget == null)
            return;

        var models = taget.GetComponentsInChildren<SkinnedMeshRenderer>();

        foreach(var model in models)
        {
            // Reading material gives this renderer its own material instance in Unity, so other
            // objects sharing the original material keep their colors.
            var mater = model.material;

            if (mater == null)
                continue;

            if (mater.HasProperty(_custom_color_r) && mater.HasProperty(_custom_color_g) && mater.HasProperty(_custom_color_b))
            {
                mater.SetColor(_custom_color_r, color_r);
                mater.SetColor(_custom_color_g, color_g);
                mater.SetColor(_custom_color_b, color_b);
            }
        }
    }
}
