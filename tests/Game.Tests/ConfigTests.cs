using System.Collections.Generic;
using MConfig;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConfigTests
{
    [Fact]
    public void TablesParseFromResourcesAndLookUpByKey()
    {
        UnityEngine.EngineLoop.Reset();
        // InitConfig registers each table once per process; another test may have run it already.
        if (Config.constant == null)
        {
            Config.InitConfig();
        }
        ConfigBase.ParseConfig();

        Assert.Equal(5f, Config.constant[ConstantID.HpPotionMax].value);
        Assert.True(Config.hero.ContansKey(1));
        Assert.False(Config.hero.ContansKey(-1));
        Assert.Throws<KeyNotFoundException>(() => Config.hero[-1]);
    }
}
