/// <summary>
/// Build indexes of the scenes that the code checks for by number.
/// </summary>
public class MSceneAgent
{
    public enum SceneID
    {
        /// <summary>
        /// The home town (dungeon 1), where items can be stored, sold and dungeon keys used.
        /// </summary>
        SCENE_MAIN_UI = 1,
    }
}
