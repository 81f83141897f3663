// Stand-in for UnityEngine.TextAsset: a text resource.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }
}
