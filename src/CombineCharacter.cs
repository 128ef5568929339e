/*
 * Clones character prefabs and swaps skinned-mesh parts on them, using tags to pair an equipment
 * piece ("EQUIP_" prefix) with the base body piece it covers ("BASE_" prefix). Every add goes
 * through Add_Parts, which clones the part, rebinds its bones by name to the character's
 * transforms and parents it under the character root. Equip destroys worn pieces with the same tag
 * and hides the matching base piece, and Unequip reverses that. Change_BaseParts replaces the base
 * piece itself. Particle systems with the same tags are moved, hidden and destroyed together with
 * the meshes.
 */
using UnityEngine;
using System.Collections.Generic;

//角色整合類型
public class CombineCharacter : MonoBehaviour
{
    /// <summary>
    /// Returns a copy of the prefab with its name reset, since Unity appends "(Clone)" to
    /// instantiated names; null in gives null out.
    /// </summary>
    public static GameObject Instantiate(GameObject baseCharacter)
    {
        if (baseCharacter == null)
            return null;

        GameObject br = GameObject.Instantiate(baseCharacter);
        br.name = baseCharacter.name;

        return br;
    }

    /// <summary>
    /// Each part is equipped in array order with replacement on, so a later part with the same tag
    /// replaces an earlier one; null entries are skipped by Equip's own check.
    /// </summary>
    public static GameObject Instantiate(GameObject baseCharacter, SkinnedMeshRenderer[] lstParts)
    {
        if (baseCharacter == null || lstParts == null)
            return null;

        var br = GameObject.Instantiate(baseCharacter);
        br.name = baseCharacter.name;

        foreach (var parts in lstParts)
        {
            CombineCharacter.Equip(ref br, parts, true);
        }

        return br;
    }

    /// <summary>
    /// 增加部件
    /// </summary>
    static void Add_Parts(ref GameObject base_character, SkinnedMeshRenderer equip_parts, string new_tag = null)
    {
        //先生成一份新的部件,避免影響到傳入的部件
        var part = GameObject.Instantiate(equip_parts);
        part.name = equip_parts.name; //不知道為什麼生出來會有(clone)

        //替換tag
        if (!string.IsNullOrEmpty(new_tag))
            part.tag = new_tag;

        // Each bone of the part is matched by name to the first transform of that name under the
        // character, inactive ones included. A bone with no match adds nothing, so the list keeps
        // the part's bone order only for matched bones.
        var parts_bone = part.bones; //新生角色(主角)的骨架array
        // Collected before the clone is parented under the character, so the clone's own
        // transforms are never candidates.
        var equip_bone = base_character.GetComponentsInChildren<Transform>(true); //穿上武器的角色的骨架array
        List<Transform> lst_bone = new List<Transform>(); //最終要穿上角色的骨架

        //遍歷角色武器的骨架
        for (int index_parts = 0; index_parts < parts_bone.Length; index_parts++)
        {
            //與穿上武器的角色骨架做比較
            for (int index_base = 0; index_base < equip_bone.Length; index_base++)
            {
                //比較名稱是否相等,存入lst_bone
                if (parts_bone[index_parts].name == equip_bone[index_base].name)
                {
                    lst_bone.Add(equip_bone[index_base]);
                    break;
                }
            }
        }

        //特效處理
        //遍歷所有特效
        ParticleSystem[] particles = part.GetComponentsInChildren<ParticleSystem>();
        // Only effects tagged like the part are moved. Each goes to the character transform named
        // like its current parent, keeping local position and rotation with scale reset to one, so
        // it follows the character's bone. An effect whose parent name has no match stays on the
        // part.
        for (int index_particle = 0; index_particle < particles.Length; index_particle++)
        {
            //找出武器的特效
            if (particles[index_particle].CompareTag(part.tag))
            {
                //找出被掛上特效的骨架
                ParticleSystem particle = particles[index_particle];
                for (int index_equip_bone = 0; index_equip_bone < equip_bone.Length; index_equip_bone++)
                {
                    //與穿上武器的角色骨架做比較
                    if (particle.transform.parent.name == equip_bone[index_equip_bone].name)
                    {
                        //重現Attach效果
                        Vector3 pos = particle.transform.localPosition;
                        Quaternion rot = particle.transform.localRotation;
                        particle.transform.parent = equip_bone[index_equip_bone];
                        particle.transform.localPosition = pos;
                        particle.transform.localRotation = rot;
                        particle.transform.localScale = Vector3.one;

                        //假如發現特效,停止偵測
                        break;
                    }
                }
            }
        }

        //假如武器上有多餘物件,以第一個為主
        Transform[] equip_part_childrens = part.GetComponentsInChildren<Transform>(true);
        // GetComponentsInChildren returns the root first, so index 1 is the first descendant, and
        // its whole subtree is removed; effects moved above have already left the part and survive
        // this.
        if (equip_part_childrens.Length > 1)
        {
            DestoryGameObject(equip_part_childrens[1].gameObject);
        }

        //放入要裝備的角色身上
        part.transform.parent = base_character.transform;
        part.transform.localPosition = Vector3.zero;
        part.transform.localRotation = Quaternion.identity;
        part.transform.localScale = Vector3.one;
        //不可將此物件的local傳入參考父骨架

        //重新錨定骨架
        part.bones = lst_bone.ToArray();
    }

    /// <summary>
    /// 進階裝備
    /// </summary>
    public static void Change_BaseParts(ref GameObject base_character, SkinnedMeshRenderer base_parts)
    {
        // Replaces the base body piece. "EQUIP_" in the tag becomes "BASE_", so "EQUIP_HEAD" gives
        // "BASE_HEAD", and a part already tagged "BASE_HEAD" keeps that tag. Every renderer and
        // effect under the character with that base tag is destroyed, then the part is added
        // retagged to it, so later Equip calls hide it and Unequip brings it back.
        if (base_character == null || base_parts == null)
            return;

        //取得原本裝備tag
        string old_tag = base_parts.tag.Replace("EQUIP_", "BASE_");

        //銷毀主角原本的裝備
        SkinnedMeshRenderer[] parts = base_character.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        for (int index = 0; index < parts.Length; index++)
        {
            if (parts[index] == null)
                continue;

            if (parts[index].CompareTag(old_tag))
            {
                DestoryGameObject(parts[index].gameObject);
            }
        }

        //銷毀主角的裝備上面的特效
        ParticleSystem[] particlrs = base_character.GetComponentsInChildren<ParticleSystem>(true);
        for (int index = 0; index < particlrs.Length; index++)
        {
            if (particlrs[index] == null)
                continue;

            if (particlrs[index].CompareTag(old_tag))
            {
                DestoryGameObject(particlrs[index].gameObject);
            }
        }

        Add_Parts(ref base_character, base_parts, old_tag);
    }

    /// <summary>
    /// 裝備部件
    /// </summary>
    public static void Equip(ref GameObject base_character, SkinnedMeshRenderer equip_parts, bool change_part = true)
    {
        if (base_character == null || equip_parts == null)
            return;

        //取得基礎tag
        if (change_part)
        {
            //取得原本裝備tag
            string old_tag = equip_parts.tag.Replace("EQUIP_", "BASE_");

            //銷毀主角原本的裝備
            SkinnedMeshRenderer[] parts = base_character.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            for (int index = 0; index < parts.Length; index++)
            {
                if (parts[index] == null)
                    continue;

                if (parts[index].CompareTag(equip_parts.tag)) //要換裝備,剛好與主角相同部位的裝備
                {
                    DestoryGameObject(parts[index].gameObject);
                }
                else if (parts[index].CompareTag(old_tag))
                {
                    parts[index].gameObject.SetActive(false);
                }
            }

            //銷毀主角的裝備上面的特效
            ParticleSystem[] particlrs = base_character.GetComponentsInChildren<ParticleSystem>(true);
            for (int index = 0; index < particlrs.Length; index++)
            {
                if (particlrs[index] == null)
                    continue;

                if (particlrs[index].CompareTag(equip_parts.tag)) //要換裝備,剛好與主角相同部位的裝備
                {
                    DestoryGameObject(particlrs[index].gameObject);
                }
                else if (particlrs[index].CompareTag(old_tag))
                {
                    particlrs[index].gameObject.SetActive(false);
                }
            }
        }

        // No new tag is passed, so the clone keeps the equipment tag that later Equip and Unequip
        // calls search for.
        Add_Parts(ref base_character, equip_parts);
    }

    /// <summary>
    /// 卸載部件
    /// </summary>
    public static void Unequip(ref GameObject base_character, string equip_tag)
    {
        // equip_tag must not be null, as Replace is called on it. If it lacks "EQUIP_", old_tag
        // equals equip_tag, so matching pieces hit the first branch and are reactivated rather
        // than destroyed.
        if (base_character == null)
            return;
        //取得原本裝備tag
        string old_tag = equip_tag.Replace("EQUIP_", "BASE_");

        //銷毀主角原本的裝備
        SkinnedMeshRenderer[] parts = base_character.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        for (int index = 0; index < parts.Length; index++)
        {
            if (parts[index] == null)
                continue;

            if (parts[index].CompareTag(old_tag))
            {
                parts[index].gameObject.SetActive(true);
            }
            else if (parts[index].CompareTag(equip_tag))
            {
                DestoryGameObject(parts[index].gameObject);
            }
        }

        ParticleSystem[] particlrs = base_character.GetComponentsInChildren<ParticleSystem>(true);
        for (int index = 0; index < particlrs.Length; index++)
        {
            if (particlrs[index] == null)
                continue;

            // BASE_ particles are reactivated and particles tagged equip_tag are destroyed.
            if (particlrs[index].CompareTag(old_tag))
            {
                particlrs[index].gameObject.SetActive(true);
            }
            else if (particlrs[index].CompareTag(equip_tag))
            {
                DestoryGameObject(particlrs[index].gameObject);
            }
        }
    }

    /// <summary>
    /// 統一換裝,所有部位都換
    /// </summary>
    public static void Uniform(ref GameObject base_character, SkinnedMeshRenderer equip_parts)
    {
        // Every skinned renderer under the character is destroyed whatever its tag, then the
        // single part is added with its own tag; particle systems are left in place.
        if (base_character == null || equip_parts == null)
            return;

        //銷毀主角原本的裝備
        SkinnedMeshRenderer[] parts = base_character.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        for (int index = 0; index < parts.Length; index++)
        {
            if (parts[index] == null)
                continue;

            DestoryGameObject(parts[index].gameObject);
        }

        Add_Parts(ref base_character, equip_parts);
    }

    /// <summary>
    /// 隱藏頭盔
    /// </summary>
    public static void HideHelmat(ref GameObject base_character, bool hide)
    {
        if (base_character == null)
            return;

        // With hide true, every "EQUIP_HEAD" renderer and effect is deactivated and "BASE_HEAD"
        // renderers are activated; hide false does the reverse.
        SkinnedMeshRenderer[] parts = base_character.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        bool change = false;
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i].CompareTag("EQUIP_HEAD"))
            {
                parts[i].gameObject.SetActive(!hide);
                change = true;
            }
        }

        ParticleSystem[] particlrs = base_character.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particlrs.Length; i++)
        {
            if (particlrs[i].CompareTag("EQUIP_HEAD"))
            {
                particlrs[i].gameObject.SetActive(!hide);
                change = true;
            }
        }

        // The base head is touched only when some helmet piece was found, so a character without
        // one keeps its base head as it is; "BASE_HEAD" effects are never changed here.
        if (change)
        {
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].CompareTag("BASE_HEAD"))
                {
                    parts[i].gameObject.SetActive(hide);
                }
            }
        }
    }

    /// <summary>
    /// 変更全裝備為高規格模型
    /// </summary>
    /// <param name="base_character"></param>
    public static void Change_HighResouceModel(ref GameObject base_character)
    {
        // base_character must not be null, and only active renderers are collected. Each is looked
        // up by its own name and takes the loaded mesh only when bone counts match, as
        // ReplaceSkinnedMesh checks.
        SkinnedMeshRenderer[] parts = base_character.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (var item in parts)
        {
            var item_high = Load_HighResouceModel(item.name);
            if (item_high == null)
                continue;

            ReplaceSkinnedMesh(item, item_high);
        }
    }

    /// <summary>
    /// 讀取高規格模型
    /// </summary>
    public static SkinnedMeshRenderer Load_HighResouceModel(string name)
    {
        if (string.IsNullOrEmpty(name))
            return null;

        // Inserts "High" as the third name segment. For example "A_B_C" becomes "A_B_High_C".
        // A name with fewer than two underscore-separated segments, such as "A", gets no "High"
        // segment.
        string[] strs = name.Split('_');
        // A two-segment name "A_B" becomes "A_B_High", because inserting at index 2 equals
        // appending when the count is 2.
        List<string> lst_name = new List<string>(strs);
        if (lst_name.Count >= 2)
            lst_name.Insert(2, "High");
        string load_name = string.Empty;
        foreach (var str in lst_name)
        {
            load_name += str;
            load_name += '_';
        }
        // Removes the separator added after the last segment; any trailing underscores of the
        // original name go too.
        load_name = load_name.TrimEnd('_');

        GameObject parts;
        // The "High" name is loaded only when the resource manager reports that prefab exists;
        // otherwise the unchanged name is loaded.
        if (fcSingleton<fcResourceManager>.Instance.IsExistResource(load_name + ".prefab"))
        {
            //檢查是否有找高精緻版
            parts = fcSingleton<fcResourceManager>.Instance.LoadPrefab(load_name);
        }
        else
        {
            //檢查是否有找一般版
            parts = fcSingleton<fcResourceManager>.Instance.LoadPrefab(name);
        }

        if (parts == null)
            return null;

        return parts.GetComponent<SkinnedMeshRenderer>();
    }




    /// <summary>
    /// 置換Mesh&骨架
    /// </summary>
    public static void ReplaceSkinnedMesh(SkinnedMeshRenderer old_part, SkinnedMeshRenderer new_part)
    {
        // New bones are matched by name among old_part's own bones and stored in new_part's order,
        // so the new mesh's bone indices point at the old part's skeleton. The mesh is swapped as
        // a shared asset and materials are left unchanged.
        if (old_part == null || new_part == null)
            return;

        //安全措施,骨架量不相同,取消流程
        if (new_part.bones.Length != old_part.bones.Length)
            return;

        var parts_bone = new_part.bones; //新生模型天生的骨架
        var old_part_bone = old_part.bones; //用來置換的舊模型骨架
        List<Transform> lst_bone = new List<Transform>(); //最終要置換的骨架

        //遍歷天生的骨架
        foreach (var p_bone in parts_bone)
        {
            //與穿上武器的角色骨架做比較
            foreach (var ob_bone in old_part_bone)
            {
                //比較名稱是否相等,存入lst_bone
                if (p_bone.name == ob_bone.name)
                {
                    lst_bone.Add(ob_bone);
                    break;
                }
            }
        }

        old_part.sharedMesh = new_part.sharedMesh;
        old_part.bones = lst_bone.ToArray();
    }

    /// <summary>
    /// 統一物件銷毀流程
    /// </summary>
    /// <param name="destoryObj"></param>
    private static void DestoryGameObject(GameObject destoryObj)
    {
        // Destroy takes effect only at the end of the frame, so the object is first hidden and
        // detached. Detaching drops it from the character's GetComponentsInChildren results at
        // once, so later searches in the same frame, such as Add_Parts' bone matching, skip it.
        destoryObj.SetActive(false);
        destoryObj.transform.parent = null;
        GameObject.Destroy(destoryObj);
    }

    /// <summary>
    /// Attach到角色身上
    /// </summary>
    public static void AttachCharacterParts(ref GameObject character, ref GameObject parts, string bone_name)
    {
        //檢查目標是否存在
        if (character == null)
            return;

        // The part goes under the first transform named bone_name, inactive ones included, with
        // its local transform reset; with no match it is left where it is. parts must not be null.
        Transform[] cha_bones = character.GetComponentsInChildren<Transform>(true);

        foreach (Transform cha_bone in cha_bones)
        {
            if (cha_bone.name == bone_name)
            {
                parts.transform.parent = cha_bone.transform;
                parts.transform.localScale = Vector3.one;
                parts.transform.localPosition = Vector3.zero;
                parts.transform.localRotation = Quaternion.identity;
                break;
            }
        }
        //不可將此物件的local傳入參考父骨架
    }

    /// <summary>
    /// 卸除暫時性裝備
    /// </summary>
    public static void DestoryCharacterParts(ref GameObject character, string tag)
    {
        //檢查目標是否存在
        if (character == null)
            return;

        // Objects are collected first and destroyed after, and the character root is included if
        // its own tag matches. Unlike DestoryGameObject, these stay active and attached until
        // Destroy takes effect at the end of the frame.
        List<GameObject> lst_nonequip = new List<GameObject>();
        Transform[] bones = character.GetComponentsInChildren<Transform>(true);

        foreach (Transform bone in bones)
        {
            if (bone.CompareTag(tag))
            {
                lst_nonequip.Add(bone.gameObject);
            }
        }

        foreach (GameObject atc in lst_nonequip)
        {
            Destroy(atc);
        }
    }
}
