/// <summary>
/// Gathers named integer constants into blocks of consecutive values, with gaps between blocks, so
/// that callers can refer to each setting by name instead of by its raw number. Every value in the
/// class is distinct. Because these are const fields, each value is copied into the calling code at
/// compile time, so changing a number means rebuilding all code that uses it.
/// </summary>
public class ConstantID
{
    public const int HpPotionMax = 4; // 血瓶上限
    public const int MpPotionMax = 5; // 法瓶上限
    public const int SpeedBase = 6; // 移速初始值
    public const int SpeedRatio = 7; // 移速加成
    public const int SpeedMax = 8; // 移速上限（加成）
    public const int ShootBase = 9; // 射速初始值（射击间隔）
    public const int ShootRatio = 10; // 射速加成
    public const int ShootMax = 11; // 射速上限（加成）

    /// <summary>
    /// The tiers white, blue, purple and gold appear in the same order with consecutive values in
    /// each tier block, so a tier's offset from its white entry is the same everywhere; for
    /// example, purple is always white plus 2.
    /// </summary>
    public const int whiteLvDamageGrowth = 20; // 可购买武器等级增幅
    public const int blueLvDamageGrowth = 21; // 可购买武器等级增幅
    public const int purpleLvDamageGrowth = 22; // 可购买武器等级增幅
    public const int goldLvDamageGrowth = 23; // 可购买武器等级增幅

    public const int whiteStarDamageGrowth = 24; // 武器升星增幅
    public const int blueStarDamageGrowth = 25; // 武器升星增幅
    public const int purpleStarDamageGrowth = 26; // 武器升星增幅
    public const int goldStarDamageGrowth = 27; // 武器升星增幅
    
    // 窃取
    public const int goldValue = 33;
    public const int invincible = 34;

    // 可购买武器&防具价格配置
    public const int priceWeaponOneStar = 41;
    public const int priceWeaponTwoStar = 42;
    public const int priceWeaponThreeStar = 43;
    public const int priceWeaponFourStar = 44;
    public const int priceArmorWhite = 45;
    public const int priceArmorBlue = 46;
    public const int priceArmorPurple = 47;
    public const int priceArmorGold = 48;

    // 武器充能配置
    public const int timeWeaponStarZero = 49;
    public const int timeWeaponStarOne = 50;
    public const int timeWeaponStarTwo = 51;
    public const int timeWeaponStarThree = 52;
    public const int timeWeaponStarFour = 53;
    
    // 武器法力上限配置
    public const int maxEnergyAddWeaponStarOne = 54;
    public const int maxEnergyAddWeaponStarTwo = 55;
    public const int maxEnergyAddWeaponStarThree = 56;
    public const int maxEnergyAddWeaponStarFour = 57;
    
    // 周长解锁关卡等级
    public const int rankUnlockLevel = 60;

    public const int bossProgressMaxValue = 105;
    public const int rankDungeonTimeMax = 106;
    
    public const int sScorePercent = 107;
    public const int aScorePercent = 108;
    public const int bScorePercent = 109;
}
