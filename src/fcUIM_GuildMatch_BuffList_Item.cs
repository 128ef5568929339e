/*
 * Fills one buff-table row from an fcGuildMatchBuff entry.
 */
using UnityEngine;

public class fcUIM_GuildMatch_BuffList_Item : MonoBehaviour
{
	public void SetData(fcOtherData.fcGuildMatchBuff data)
	{
		// The header labels come from fixed text keys; only the values below depend on the data.
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Point_Label", "GT_GuildMatch_BattleZone_Point", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Attack_Label", "GT_ITEM_HERO_STATUS_Attack", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Deffence_Label", "GT_ITEM_HERO_STATUS_Defense", true);

		// Puts the row's step into the "GT_Shop_Step" text in place of {Value}.
		fcGameText.SetText("GT_Shop_Step"); 
		fcGameText.Replace("{Value}", data._step.ToString());
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Step_Label", fcGameText.p_temp_text);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Point_Count_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(data._point));
		// Attack and defence values are shown as they are, followed by " %".
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Attack_Count_Label", data._attack + " %");
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Deffence_Count_Label", data._deffence  + " %");
	}
}
