/*
 * Checks the dispatch of EventManager and of MProtocolManager's message callbacks. Callbacks are
 * registered or removed, events and messages are fired directly, and the recorded calls or changed
 * components show which callbacks ran.
 */
using System.Collections.Generic;
using FlatBuffers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EventTests
{
    [Fact]
    public void CallEventReachesEveryRegisteredCallbackButNotARemovedOne()
    {
        EngineLoop.Reset();
        var calls = new List<string>();
        EventCallback second = args => calls.Add("second");
        EventCallback first = null;
        // The first callback drops itself and the second while the event runs, as one-shot
        // listeners do.
        first = args =>
        {
            calls.Add("first " + args[0]);
            EventManager.RemoveEvent(EventID.SkillUiEnable, first);
            EventManager.RemoveEvent(EventID.SkillUiEnable, second);
        };
        EventCallback third = args => calls.Add("third " + args[0]);
        // The expected list relies on callbacks running in registration order.
        EventManager.RegisterEvent(EventID.SkillUiEnable, first);
        EventManager.RegisterEvent(EventID.SkillUiEnable, second);
        EventManager.RegisterEvent(EventID.SkillUiEnable, third);

        EventManager.CallEvent(EventID.SkillUiEnable, 1);
        EventManager.CallEvent(EventID.SkillUiEnable, 2);
        EventManager.RemoveEvent(EventID.SkillUiEnable, third);
        EventManager.CallEvent(EventID.SkillUiEnable, 3);

        // second never runs, since first removes it before its turn in call 1, while third still
        // runs in that same call; after third's removal, call 3 reaches nobody.
        Assert.Equal(new[] { "first 1", "third 1", "third 2" }, calls);
    }

    [Fact]
    public void DestroyedComponentsNoLongerReceiveTheirEventsOrMessages()
    {
        EngineLoop.Reset();
        // ButtonAttack listens to events; MMagicCircle (in a dungeon with its "Grid") to messages.
        GameObject button = new GameObject("btnAttack");
        Image image = button.AddComponent<Image>();
        button.AddComponent<ButtonAttack>();
        new GameObject("Grid");
        GameObject circle = new GameObject("MagicCircle");
        CircleCollider2D collider = circle.AddComponent<CircleCollider2D>();
        GameObject miniMap = new GameObject("MiniMap");
        miniMap.transform.SetParent(circle.transform);
        miniMap.AddComponent<SpriteRenderer>();
        miniMap.AddComponent<MagicCircleMiniMap>();
        circle.AddComponent<MMagicCircle>();
        // One frame runs the new components' first frame before anything is fired.
        EngineLoop.Step(0.02f);

        EventManager.CallEvent(EventID.SkillUiDisable, 5f);
        Assert.Equal(Color.gray, image.color);
        MProtocolManager.HandleProtocol(ProtoID.MSG_MAGIC_CIRCLE_TRIGGER, new ByteBuffer(new byte[4]));
        Assert.False(collider.enabled);

        // The collider is turned back on so that a trigger still reaching the circle would show by
        // turning it off again.
        collider.enabled = true;
        Object.Destroy(button.GetComponent<ButtonAttack>());
        Object.Destroy(circle.GetComponent<MMagicCircle>());
        // Object.Destroy takes effect at the end of the frame, so a frame is stepped before firing
        // again.
        EngineLoop.Step(0.02f);

        EventManager.CallEvent(EventID.SkillUiEnable);
        // The image staying gray shows that SkillUiEnable no longer reaches the destroyed
        // ButtonAttack.
        Assert.Equal(Color.gray, image.color);
        MProtocolManager.HandleProtocol(ProtoID.MSG_MAGIC_CIRCLE_TRIGGER, new ByteBuffer(new byte[4]));
        Assert.True(collider.enabled);
    }
}
