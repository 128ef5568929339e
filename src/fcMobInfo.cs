/*
 * Pairs a GameObject with an fcCharacter in two public fields.
 */
using UnityEngine;

public class fcMobInfo
{
    public GameObject item;
    public fcCharacter mob;
    public fcMobInfo(GameObject i, fcCharacter c)
    {
        item = i;
        mob = c;
    }
}
