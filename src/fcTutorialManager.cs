using System;
using System.Collections.Generic;
using UnityEngine;

public class fcTutorialManager : fcSingleton<fcTutorialManager>
{
}
