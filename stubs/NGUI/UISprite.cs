// Stand-in for NGUI's UISprite: a picture from the atlas, by sprite name, and how much of it is filled.
public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}
