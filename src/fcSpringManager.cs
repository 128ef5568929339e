/*
 * Drives the spring bones under its object. Start caches bones, colliders and renderers, and
 * Update records whether any renderer is visible. LateUpdate, which runs after Update, steps every
 * bone against all colliders only while visible.
 */
using UnityEngine;

public class fcSpringManager : MonoBehaviour
{
    private fcSpringBone[] _spring_bones;

    //管理物理模擬的程式
    public fcSpringBone[] GetSpringBones()
    {
        return _spring_bones;
    }

    //碰撞物件
    private fcSpringCollider[] _bone_colliders;

    //目前物件是否可見
    private bool _is_visible = false;

    //目前物件渲染器
    private Renderer[] _lst_renderer;

    //初始化
    private void Start()
    {
        // Cached once, so bones, colliders or renderers added later are not included.
        _spring_bones = gameObject.GetComponentsInChildren<fcSpringBone>();
        _bone_colliders = gameObject.GetComponentsInChildren<fcSpringCollider>();
        _lst_renderer = gameObject.GetComponentsInChildren<Renderer>();
    }

    public void Update()
    {
        _is_visible = false;
        //遍歷所有渲染器
        for (int index = 0; index < _lst_renderer.Length; index++)
        {
            // isVisible is true when any camera renders this renderer, including scene view
            // cameras in the editor.
            if (_lst_renderer[index].isVisible)
            {
                _is_visible = true;
                break;
            }
        }
    }

    //更新演算法
    private void LateUpdate()
    {
        //演算法啟動
        if (_is_visible && _spring_bones != null)
        {
            //遍歷所有骨架
            for (int index = 0; index < _spring_bones.Length; index++)
            {
                _spring_bones[index].UpdateSpring(_bone_colliders);
            }
        }
    }

}
