/// <summary>
/// TV remote keys whose explicit values match Android KeyEvent key codes, such as 3 for Home.
/// </summary>
public enum TvKeyCode
{
    keyHome = 3,
    keyBack = 4,
    keyUp = 19,
    keyDown = 20,
    keyLeft = 21,
    keyRight = 22,
    keyCenter = 23,
    keyPower = 26,
    keyEnter = 66,
    keyDel = 67,
    keyMenu = 82,
    keyEscape = 111,
    keyTvPower = 177,
}
