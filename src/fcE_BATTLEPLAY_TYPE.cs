/*
 * Declares an internal battle play type enum holding only BT_PVP.
 */
using UnityEngine;

#region Battle Game Play Struct

enum fcE_BATTLEPLAY_TYPE
{
    BT_PVP,

}

#endregion Battle Game Play Struct
