/// <summary>
/// Costume part, the value of conf_costume.part. Every part is a key of
/// CostumeController.partTypeMapToSubPath and PartTypeMapToID.
/// Parts other than the two skins share their numbers with COSTUME_PART_PREVIEW_TYPE, and
/// HEAD_SKIN shares its number with COSTUME_PART_PREVIEW_TYPE.SKIN, so clearing the skin preview
/// clears the head skin and with it the paired body skin.
/// </summary>
public enum COSTUME_PART_TYPE
{
    HEAD_SKIN = 1,  //头部
    HAIR = 2,       //头发
    EYES = 3,       //眼睛
    FACE_MASK = 4,  //面具
    HAT = 5,        //帽子
    /// <summary>
    /// A head skin id with its fourth digit set to 6 is its paired body skin id.
    /// </summary>
    BODY_SKIN = 6,  //身体
    CLOTH = 7,      //上衣
    DECORATION = 8, //装饰
    WEAPON = 9,     //武器
}
