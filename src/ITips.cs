/// <summary>
/// Internal tip contract: set up on a GameObject under a parent RectTransform, then destroyed.
/// </summary>
internal interface ITips
{
    void __Init(UnityEngine.GameObject go, UnityEngine.RectTransform parent);
    void Destroy();
}
