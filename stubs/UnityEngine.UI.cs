// Stand-in for the Unity engine: the UI components that the scripts read and write.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}

public class Slider : Component
{
    public float value;
}
