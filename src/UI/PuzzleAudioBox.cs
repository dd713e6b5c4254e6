namespace UI
{
    /// <summary>
    /// Sounds of the topic puzzle game; each value is the ID of its row in AudioFiles.
    /// </summary>
    public enum PuzzleAudioBox
    {
        PuzzleSuc = 167001,
        PuzzleWrong = 167002,
        PuzzleCompleteOne = 167003,
    }
}
