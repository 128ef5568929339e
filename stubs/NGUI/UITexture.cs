// Stand-in for NGUI's UITexture: a widget showing a texture with a material.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }

    public override void MakePixelPerfect()
    {
        if (mTexture != null) SetDimensions(mTexture.width, mTexture.height);
    }
}
