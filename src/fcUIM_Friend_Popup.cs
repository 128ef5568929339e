using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Friend_Popup : MonoBehaviour
{
}
