/// <summary>
/// Costume window category. CostumePartInfo casts conf_costume.part straight to this type for
/// every part but the skins, so those values equal the COSTUME_PART_TYPE values; both skins show
/// under SKIN.
/// </summary>
public enum COSTUME_PART_PREVIEW_TYPE
{
    SKIN = 1,       //皮肤
    HAIR = 2,       //头发
    EYES = 3,       //眼睛
    FACE_MASK = 4,  //面具
    HAT = 5,        //帽子
    CLOTH = 7,      //上衣
    DECORATION = 8, //装饰
}
