/*
 * Tests of the barrage chat between ann, playing in this process, and bob, a raw client. Bob sends
 * message 332 with a phrase number and reads the 333 messages. A phrase counts as shown when any
 * Text under BarrageItemWindow.instance holds it.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The barrage chat: ann plays in host/, bob is a raw client in the town.
/// </summary>
public class BarrageTests : HostTests
{
    static bool Shown(string text)
    {
        return BarrageItemWindow.instance.GetComponentsInChildren<Text>().Any(t => t.text == text);
    }

    [Fact]
    public void APresetPhraseFliesOverTheScreenOfEachPlayerInTheTown()
    {
        CreateRecord("roleObjects[2]");
        using (OtherPlayer bob = new OtherPlayer("bob"))
        {
            Type("tap btnBarrage");
            Open<BarrageWindow>();
            Type("tap itemPrefab(Clone)");
            // Ann tapping the first preset reaches bob as a 333 message whose first two fields are
            // both 1.
            var received = bob.Read(333);
            Assert.Equal(1, received.ReadInt32());
            Assert.Equal(1, received.ReadUInt16());
            WaitUntil(() => Shown("大家好"));
            Assert.False(UIMixedManager.GetUI<BarrageWindow>().gameObject.activeSelf);

            bob.Send(332, new GameServer.Writer().Int(2));
            WaitUntil(() => Shown("一起组队吧"));
        }
    }

    [Fact]
    public void SwitchedOffInTheSettingsTheBarrageClearsAndShowsNoMorePhrases()
    {
        CreateRecord("roleObjects[2]");
        using (OtherPlayer bob = new OtherPlayer("bob"))
        {
            bob.Send(332, new GameServer.Writer().Int(1));
            WaitUntil(() => Shown("大家好"));
            Type("tap btnHome", "tap toggleBarrage");
            // Switching the toggle off clears the phrases already flying at once, without a wait.
            Assert.False(Shown("大家好"));

            bob.Send(332, new GameServer.Writer().Int(2));
            bob.Read(333);
            bob.Read(333);
            Type("wait 0.5");
            Assert.False(Shown("一起组队吧"));
        }
    }
}
