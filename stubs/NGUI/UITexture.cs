// Stand-in for NGUI's UITexture: a widget that shows a texture; nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
}
