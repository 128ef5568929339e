using System;
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView2 : MonoBehaviour
{
}
