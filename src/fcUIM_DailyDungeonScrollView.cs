/*
 * Scroll list of daily dungeon slots. AddItem spawns one slot per mission and passes this view to
 * it. ResetSelectAll clears the selection on every child that carries a slot component.
 */
using UnityEngine;

public class fcUIM_DailyDungeonScrollView : fcUIScrollView
{
	private const int _line_count = 3;
	private const int _interval = 50;


	#region 함수 오버라이드
	public override void Init()
	{
		this.SetPivot(UIWidget.Pivot.Left, -1);
	}
	#endregion


	#region 함수
	public void AddItem(fcDataInfoMission mission)
	{
		string strResource = string.Empty;			// 오브젝트 이름

		strResource = "DailyDungeonSlot2";

		fcUIM_DailyDungeonSlot item = AddItem<fcUIM_DailyDungeonSlot>(strResource);
		item.SetDailyDungeonInfo(mission, this);
	}
	
	public void ResetSelectAll()
	{
		int nCount = this.GetChildCount();
		for (int nIndex = 0; nIndex < nCount; nIndex++)
		{
			GameObject goChild = this.GetChild(nIndex);
			if (goChild == null)
			{
				continue;
			}
			// Children without a slot component are skipped, so other objects under the view are
			// left untouched.
			fcUIM_DailyDungeonSlot scDungeonSlot = goChild.GetComponent<fcUIM_DailyDungeonSlot>();
			if (scDungeonSlot == null)
			{
				continue;
			}
			scDungeonSlot.ResetSelect();
		}
	}
	#endregion
}
