// Stand-in for NGUI's widgets: nothing is drawn; each widget keeps the state its callers set and the host shows.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

/// <summary>A button: while it is not enabled (isEnabled or enabled false) it takes no click.</summary>
public class UIButton : MonoBehaviour
{
    public string normalSprite = "";

    public bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }
}
