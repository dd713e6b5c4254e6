namespace UI
{
    /// <summary>
    /// Which of the handbook mini-games a HandbookPanelBase is.
    /// </summary>
    public enum HandbookPanelType
    {
        PuzzlePanel,
        FoodPanel,
        EatPanel,
    }
}
