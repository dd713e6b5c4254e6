// Engine stand-in: the text enums of the UnityEngine namespace.
namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
}
