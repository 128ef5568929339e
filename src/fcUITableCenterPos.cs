/*
 * Once at Start, shifts this object left by half, or up by half, of its children's total size.
 * That size is the first child's collider size times the child count, so every child is taken to
 * be as large as the first.
 */
using UnityEngine;

public class fcUITableCenterPos : MonoBehaviour 
{	
    public fcUITableCenterPos()
    {
    }
    
void Start () 
{        
		Vector2 _item_size = Vector2.zero;
        if (this.gameObject.transform.childCount> 0)
        {
			Transform item = this.gameObject.transform.GetChild(0);
			///< 캐릭터터 선택에서 빈 케릭터 칸을 만들때 콜리젼이 생성되어 있지만 클릭이벤트 처리에 의해 사라지는 상황 때문에
			///< 예외 처리 추가
			bool is_collider_item = false;
			if (item.gameObject.GetComponent<Collider >() != null)
			{
				is_collider_item = true;
			}
			///< 콜리젼 추가
			if (!is_collider_item)
			{
				NGUITools.AddWidgetCollider (item.gameObject);
			}
			
			// The first child's collider must be a BoxCollider, and a collider added only for
			// measuring is removed afterwards. For example, four children 100 units wide move the
			// object left by 200.
			BoxCollider area = item.gameObject.GetComponent<Collider>() as BoxCollider;
			_item_size.x = area.size.x * this.gameObject.transform.childCount;
			_item_size.y = area.size.y * this.gameObject.transform.childCount;

			if (!is_collider_item)
			{
				Object.Destroy( item.gameObject.GetComponent<Collider>());
			}
        }

		Vector3 pos = this.gameObject.transform.localPosition;
		// _x_center wins when both flags are set; with neither set, the position stays unchanged.
		if ( _x_center)
		{
			pos.x -=  _item_size.x * 0.5f;			
		}
		else if (_y_center)
		{
			pos.y += _item_size.y * 0.5f;			
		}

		this.gameObject.transform.localPosition = pos;
	}

	public bool _x_center = false;
	public bool _y_center = false;
};
