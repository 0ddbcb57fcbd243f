// Stand-in for the TalkingData game analytics SDK: the calls are accepted, and nothing is recorded or sent.
public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
    }
}

public static class TDGAAccount
{
    public static void SetAccount(string accountId)
    {
    }
}
