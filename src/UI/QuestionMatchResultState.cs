namespace UI
{
    /// <summary>
    /// The views of a match result, in the order of the result view's children (Win, Failed,
    /// Award, Score); a passed race shows the Win view.
    /// </summary>
    public enum QuestionMatchResultState
    {
        MatchWin,
        MatchFailed,
        MatchAward,
        MatchScore,
        MatchPass = MatchWin,
    }
}
