namespace UI
{
    /// <summary>
    /// Sounds of the handbook mini-games; each value is the ID of its row in AudioFiles.
    /// </summary>
    public enum HandbookAudioBox
    {
        PuzzleSuc = 141001,
        PuzzleWrong = 141002,
        PuzzleComplete = 141003,
        BecamePic = 141004,
        PutFoodDrag = 141005,
        PutFoodSuc = 141006,
        PutFoodWrong = 141007,
        FishEat = 141008,
        BubbleBoom = 141009,
    }
}
