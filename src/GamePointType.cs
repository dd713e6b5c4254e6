/// <summary>
/// Integer ids for mini-games, numbered 0 to 8 without gaps. GamesNum is their count, 9, so it can
/// size arrays indexed by these ids.
/// </summary>
public static class GamePointType
{
    public const int GamesNum = 9;
    public const int AnswerQuestion = 0;
    public const int WordBall = 1;
    public const int WordTrain = 2;
    public const int WordBolloon = 3;
    public const int AnimalStar = 4;
    public const int AnimalPair = 5;
    public const int AnimalPuzzle = 6;
    public const int WhacAMole = 7;
    public const int PlaneGame = 8;
}
