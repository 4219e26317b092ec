/*
 * Checks EventDispatcher. Listeners registered per owner under one event name receive the invoke
 * arguments in order. They stop receiving once they are unregistered or their owner is destroyed,
 * which gives a1x, b1, b2 and nothing for the third call.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J31EventBusTests : EngineTest
{
    [Fact]
    public void ListenersGetArgumentsUntilUnregisteredOrDestroyed()
    {
        GameObject a = new GameObject("A"), b = new GameObject("B");
        List<string> got = new List<string>();
        EventDispatcher.RegisterEvent("j31.door", a, args => got.Add("a" + args[0] + args[1]));
        EventDispatcher.RegisterEvent("j31.door", b, args => got.Add("b" + args[0]));
        EventDispatcher.InvokeEvent("j31.door", 1, "x");
        EventDispatcher.UnregisterEvent("j31.door", a);
        EventDispatcher.InvokeEvent("j31.door", 2);
        Object.Destroy(b);
        Host.Step();
        EventDispatcher.InvokeEvent("j31.door", 3);
        Assert.Equal(new[] { "a1x", "b1", "b2" }, got);
    }
}
