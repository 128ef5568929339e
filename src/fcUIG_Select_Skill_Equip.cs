using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIG_Select_Skill_Equip : MonoBehaviour
{
}
