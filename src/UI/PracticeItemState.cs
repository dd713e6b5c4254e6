namespace UI
{
    /// <summary>
    /// How far the player has got with one topic, as PracticeMainProxy works it out.
    /// </summary>
    public enum PracticeItemState
    {
        None,
        Lock,
        LearnBegin,
        Learning,
        LearnEnd,
        PIS_Close,
    }
}
