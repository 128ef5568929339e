using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIT_Skip : MonoBehaviour
{
}
