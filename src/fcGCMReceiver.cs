using System;
using System.Collections.Generic;
using UnityEngine;

public class fcGCMReceiver : MonoBehaviour
{
}
