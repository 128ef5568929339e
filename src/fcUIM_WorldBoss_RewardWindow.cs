using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_WorldBoss_RewardWindow : MonoBehaviour
{
}
