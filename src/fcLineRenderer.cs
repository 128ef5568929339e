using System;
using System.Collections.Generic;
using UnityEngine;

public class fcLineRenderer : fcSingleton<fcLineRenderer>
{
}
