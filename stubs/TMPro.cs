// Plain stand-in for TextMeshPro's UI text. Not TextMeshPro.
namespace TMPro;

public class TextMeshProUGUI : UnityEngine.Component
{
    public string text;
}
