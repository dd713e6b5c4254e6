/// <summary>
/// Bit-style values: HasSymbolAndMatch, 3, is HasSymbol 1 combined with HasMatch 2.
/// </summary>
internal enum MatchState
{
    HasSymbol = 1,
    HasMatch = 2,
    HasSymbolAndMatch = 3,
}
