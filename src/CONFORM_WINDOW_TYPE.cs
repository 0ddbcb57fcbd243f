/// <summary>
/// Kind of ConfirmWindow: an OK button only, or OK and Cancel. The value indexes the window's
/// indecatorSprites and titleColors.
/// </summary>
public enum CONFORM_WINDOW_TYPE
{
    OK = 0,
    OK_CANCEL = 1,
}
