/// <summary>
/// Finds hero attribute config through hero_lv row jobID * 100 + lv; for example, job 3 at level 12
/// reads row 312.
/// </summary>
public static class PlayerAttrHelper
{
    public static MConfig.conf_attr GetHeroAttr(int jobID, int lv)
    {
        return MConfig.Config.attr[MConfig.Config.hero_lv[jobID * 100 + lv].attr_id];
    }
}
