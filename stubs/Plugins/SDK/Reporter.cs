// Stand-in for the Reporter in-game log viewer: it only keeps whether it is shown.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    internal bool shown { get; private set; }

    public void doShow() => shown = true;
}
