using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIB_DeathMatch_Result : MonoBehaviour
{
}
