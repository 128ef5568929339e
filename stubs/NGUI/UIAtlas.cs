// Stand-in for NGUI's UIAtlas: the sprite sheet a UISprite names.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
