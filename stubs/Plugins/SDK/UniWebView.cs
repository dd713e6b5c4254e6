// Stand-in for the UniWebView plug-in: a web view without a browser, which only keeps whether it is shown.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    internal bool shown { get; private set; }

    public void Show() => shown = true;
}

// A message sent by a page through a "scheme://path?query" URL.
public struct UniWebViewMessage
{
    public UniWebViewMessage(string rawMessage)
    {
        int s = rawMessage.IndexOf("://", System.StringComparison.Ordinal);
        Scheme = s >= 0 ? rawMessage.Substring(0, s) : "";
        string rest = s >= 0 ? rawMessage.Substring(s + 3) : rawMessage;
        int q = rest.IndexOf('?');
        Path = (q >= 0 ? rest.Substring(0, q) : rest).TrimEnd('/');
    }

    public string Scheme { get; }
    public string Path { get; }
}
