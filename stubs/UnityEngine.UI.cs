// Stand-in for Unity's UI (UnityEngine.UI): the Text and Image that the scripts set; nothing is drawn.
namespace UnityEngine.UI;
public class Text : Behaviour
{
    public string text;
    public Color color;
}

public class Image : Behaviour
{
    public Color color;
}
