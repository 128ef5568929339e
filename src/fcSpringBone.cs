using UnityEngine;

/// <summary>
/// Verlet-style spring on one bone. It simulates the tip position and rotates the bone toward it.
/// UpdateSpring is driven by fcSpringManager.
/// </summary>
public class fcSpringBone : MonoBehaviour
{
    public Transform _child_transform; // 鏈條最末端骨架	

    private Transform _local_transform;
    private Quaternion _local_rotation;

    private Vector3 _curr_tip_pos; // 最末端骨架目前位置座標
    private Vector3 _prev_tip_pos; // 最末端骨架前一幀位置座標

    public float _dynamic_rate = 0.5f; // 動態更新係數 (反應速度)
    public Vector3 _bone_axis = new Vector3(-1.0f, 0.0f, 0.0f);// 物理運動的骨架軸向
    public float _bone_radius = 0.05f; // 骨架最末端半徑	
    public float _spring_length = 0.10f; // 骨架與最末端的長度  實做物理碰撞檢測範圍	
    public Vector3 _spring_force = new Vector3(0.0f, -0.0001f, 0.0f);// 世界坐標重力方向 和強度
    public float _stiffness_force = 0.01f; // 物理剛性系數	
    public float _drag_force = 0.4f; // 物理阻尼

    private Transform _org_transform;

    //初始化
    private void Awake()
    {
        _local_transform = this.transform;
        _local_rotation = this.transform.localRotation;
    }

    //初始化
    private void Start()
    {
        if (_child_transform == null) //使用沒有子骨架的模式
        {
            // With no child, the tip starts _spring_length along the bone's forward axis; the
            // simulation itself steers _bone_axis toward the tip.
            _curr_tip_pos = _local_transform.position + _local_transform.forward * _spring_length;//最末端骨架當前位置 = 骨架位置 + 骨架前方(物件藍軸正方向) * 長度
            _prev_tip_pos = _curr_tip_pos;
        }
        else //使用子骨架當長度
        {
            // With a child, the rest length is the measured distance to it, and the inspector
            // value is overwritten.
            _spring_length = Vector3.Distance(_local_transform.position, _child_transform.position);
            _curr_tip_pos = _child_transform.position;
            _prev_tip_pos = _curr_tip_pos;
        }
    }

    public void UpdateSpring(fcSpringCollider[] colliders)
    {
        //計算delta
        float dt = Time.deltaTime * Time.deltaTime;
        if (dt <= 0.0f)
        {
            return;
        }

        //用於暫存骨架旋轉
        _org_transform = _local_transform;

        //重置骨架旋轉
        _local_transform.localRotation = Quaternion.identity * _local_rotation;
        // 骨架軸向的座標 = 物件座標系(_bone_axis_cach *(骨架旋轉（左乘）*剛性系數))		
        Vector3 force = _local_transform.rotation * (_bone_axis * _stiffness_force) / dt;

        //前一幀與當前幀的計算
        force += (_prev_tip_pos - _curr_tip_pos) * _drag_force / dt; // 骨架產生的拖曳力

        // Every term is divided by dt and later multiplied by dt, so wind and gravity act as a
        // per-frame displacement. For example, the default gravity adds -0.0001 to y each frame
        // whatever the frame time is. A frame with zero deltaTime skips the update.
        force += ( _spring_force + fcSpringWind.GetWindForce() ) / dt; // 物理運動外部作用力（譬如風向）（重力）

        //更新最末端骨頭位置
        Vector3 temp_pos = _curr_tip_pos;
        // Verlet step: the new tip is the current tip plus the last displacement plus force times
        // dt.
        _curr_tip_pos = (_curr_tip_pos - _prev_tip_pos) + _curr_tip_pos + force * dt; //目前座標 = (目前位置- 前一幀位置) +目前位置 + 外力 *時間 

        //強迫最末端骨架與中心骨架距離為一定(符合真實長度座標)
        _curr_tip_pos = (_curr_tip_pos - _local_transform.position).normalized * _spring_length + _local_transform.position;// 目前位置 = (目前位置-骨架位置的單位化向量)*長度+骨架位置

        //碰撞檢測
        if (colliders != null)
        {
            //遍歷所有障礙物
            for (int index = 0; index < colliders.Length; index++)
            {
                //比較是否距離過近
                if (Vector3.Distance(_curr_tip_pos, colliders[index].transform.position) <= _bone_radius + colliders[index]._collider_radius)
                {
                    //將物體彈開
                    Vector3 normal = (_curr_tip_pos - colliders[index].transform.position).normalized; //求碰撞時的法線
                    // The tip is pushed out to the surface of the sphere and then put back at
                    // _spring_length from the bone, so it can still overlap slightly.
                    _curr_tip_pos = colliders[index].transform.position + normal * (_bone_radius + colliders[index]._collider_radius); // 最末骨位置 = 障礙物位置 + 法線 * 半徑總和 
                    _curr_tip_pos = (_curr_tip_pos - _local_transform.position).normalized * _spring_length + _local_transform.position;// 目前位置 = (目前位置-骨架位置的單位化向量)*長度+骨架位置
                }
            }
        }
        _prev_tip_pos = temp_pos; //將目前的座標存入_pre_tip_pos

        // 目前骨架旋轉
        Vector3 new_rot_vec = _local_transform.TransformDirection(_bone_axis);
        // _org_transform is the same object as _local_transform, so this lerp starts from the
        // rotation that was reset above, not from the previous frame's rotation.
        Quaternion rotation = Quaternion.FromToRotation(new_rot_vec, _curr_tip_pos - _local_transform.position);

        //插值骨架的旋轉
        _local_transform.rotation = Quaternion.Lerp(_org_transform.rotation, rotation* _local_transform.rotation, _dynamic_rate);
    }
}
