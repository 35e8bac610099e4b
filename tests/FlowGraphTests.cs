/*
 * Builds node graphs in a graph asset and runs them with a flow state machine. The tests check
 * branching, loops, nodes written in code, stopping, restarts after failures, link editing and
 * node templates. Add copies built-in templates from the registry, Print sets a Print node's text
 * and Custom makes a bare node with chosen ports. Code wraps a tick function into an executor
 * factory, registered on the creator under the node's type name. Print output is read through
 * CapturedLogs, which collects Unity log lines.
 */
using System;
using System.Collections.Generic;
using Mimedor.FlowGraph;
using Mimedor.FlowGraph.Executor;
using Mimedor.FlowGraph.FlowJson;
using UnityEngine;
using Xunit;

/// <summary>The log lines ("Type: text") raised while it is open.</summary>
sealed class CapturedLogs : List<string>, IDisposable
{
    public CapturedLogs() { Application.logMessageReceived += OnLog; }
    /// <summary>
    /// The type prefix makes Print output read as Log: text and thrown exceptions as Exception:
    /// type: message.
    /// </summary>
    void OnLog(string text, string stack, LogType type) => Add($"{type}: {text}");
    public void Dispose() => Application.logMessageReceived -= OnLog;
}

public class FlowGraphTests
{
    // Built-in node templates are in the registry that FlowTypeDefines.Refresh fills.
    static GraphNode Add(GraphNodeAsset a, string type)
    {
        FlowTypeDefines.Refresh();
        // Start is made empty and given a Next link by hand, while other types are copied from
        // their template, so each node gets its own ports and guid.
        var n = type == "Start" ? GraphNode.CreateEmpty("Start") : GraphNode.CreateFrom(FlowTypeDefines.GetAllNodes[type].Node);
        if (type == "Start") n.CreateNextLink("Next");
        a.AddNode(n);
        return n;
    }

    static GraphNode Print(GraphNodeAsset a, string text)
    {
        var p = Add(a, "Print");
        // The Log input holds the text that the Print node writes to the log.
        p.GetByInputTitle("Log").value.SetValue(text);
        return p;
    }

    static GraphNode Custom(GraphNodeAsset a, string type, Action<GraphNode> ports)
    {
        var n = GraphNode.CreateEmpty(type);
        ports(n);
        a.AddNode(n);
        return n;
    }

    // A node written in code: OnTick runs once a frame until it returns true.
    static Func<FlowContext, GraphNode, FlowExecutor> Code(Func<InvokeExecutor, bool> tick, Action<InvokeExecutor> linked = null, Action stopped = null)
        => (c, n) =>
        {
            InvokeExecutor ex = null;
            // ex is declared first so the lambdas can reach the executor being built; the link
            // hook is passed only when linked is given, the tick result says whether the node is
            // done, and stopped runs on stop.
            ex = new InvokeExecutor(c, n, null, null, linked == null ? null : (s, title, from) => linked(ex),
                (s, from) => tick(ex), s => stopped?.Invoke(), null);
            return ex;
        };

    [Fact]
    public void StartIfPrint_TakesTheBranchTheConditionSays()
    {
        Engine.Start();
        var asset = ScriptableObject.CreateInstance<GraphNodeAsset>();
        var start = Add(asset, "Start");
        var iff = Add(asset, "If");
        iff.GetByInputTitle("Condition").value.SetValue(true);
        var yes = Print(asset, "yes");
        var no = Print(asset, "no");
        asset.AddFlowLink(start.guid, iff.guid);
        // Output port titles pick the branch: True and False on If.
        asset.AddFlowLink(iff.guid, yes.guid, "True");
        asset.AddFlowLink(iff.guid, no.guid, "False");
        using var logs = new CapturedLogs();

        // With only built-in nodes the graph finishes within Start, so the log is checked right
        // away.
        new FlowStateMachine(asset, new InvokeFlowCreator(), null).Start();

        Assert.Equal(new[] { "Log: yes" }, logs);
    }

    [Fact]
    public void For_RunsItsBodyFromBeginToEnd_WithIndexOverAValueLink()
    {
        Engine.Start();
        var asset = ScriptableObject.CreateInstance<GraphNodeAsset>();
        var start = Add(asset, "Start");
        var loop = Add(asset, "For");
        // End is inclusive: with 2 the body sees indexes 0, 1 and 2.
        loop.GetByInputTitle("End").value.SetValue(2);
        var rec = Custom(asset, "Record", n => n.CreateInput("Value", AssetType.Int));
        var done = Print(asset, "done");
        asset.AddFlowLink(start.guid, loop.guid);
        asset.AddFlowLink(loop.guid, rec.guid, "Body");
        asset.AddFlowLink(loop.guid, done.guid, "Completed");
        // The loop's Index output feeds the Record node's Value input, which is read on each pass.
        asset.AddLink(LinkEdge.LinkType.ValueLink, loop.guid, "Index", rec.guid, "Value");
        var seen = new List<int>();
        var creator = new InvokeFlowCreator();
        creator.AddCreator("Record", Code(ex => { seen.Add(ex.GetValue("Value").intValue); return true; }));
        using var logs = new CapturedLogs();

        new FlowStateMachine(asset, creator, null).Start();

        Assert.Equal(new[] { 0, 1, 2 }, seen);
        Assert.Equal(new[] { "Log: done" }, logs);
    }

    [Fact]
    public void While_LoopsUntilItsConditionTurnsFalse()
    {
        Engine.Start();
        var asset = ScriptableObject.CreateInstance<GraphNodeAsset>();
        var start = Add(asset, "Start");
        var loop = Add(asset, "While");
        var counter = Custom(asset, "Counter", n => n.CreateOutput("More", AssetType.Boolean));
        var done = Print(asset, "done");
        asset.AddFlowLink(start.guid, loop.guid);
        asset.AddFlowLink(loop.guid, counter.guid, "Body");
        asset.AddFlowLink(loop.guid, done.guid, "Completed");
        asset.AddLink(LinkEdge.LinkType.ValueLink, counter.guid, "More", loop.guid, "Condition");
        int count = 0;
        var creator = new InvokeFlowCreator();
        // The link hook sets More from count, so the loop stops once count has reached 3, after
        // three ticks of the body.
        creator.AddCreator("Counter", Code(ex => { count++; return true; }, ex => ex.SetValue("More", count < 3)));
        using var logs = new CapturedLogs();

        new FlowStateMachine(asset, creator, null).Start();

        Assert.Equal(3, count);
        Assert.Equal(new[] { "Log: done" }, logs);
    }

    [Fact]
    public void CodeNode_TicksOnceAFrameUntilDone_ThenGoesOn()
    {
        Engine.Start();
        var asset = ScriptableObject.CreateInstance<GraphNodeAsset>();
        var start = Add(asset, "Start");
        var wait = Custom(asset, "Wait3", n => n.CreateNextLink("Next"));
        var after = Print(asset, "waited");
        asset.AddFlowLink(start.guid, wait.guid);
        asset.AddFlowLink(wait.guid, after.guid);
        int ticks = 0;
        var creator = new InvokeFlowCreator();
        // True only on the third tick; && short-circuits, so Next is activated just then and not
        // before.
        creator.AddCreator("Wait3", Code(ex => ++ticks == 3 && ex.ActiveNext("Next")));
        using var logs = new CapturedLogs();
        var machine = new FlowStateMachine(asset, creator, null);

        machine.Start();
        // Start runs the first tick at once; later ticks come one per frame.
        Assert.Equal(1, ticks);
        Assert.False(machine.IsComplete);
        Engine.Frame();
        Assert.Equal(2, ticks);
        Assert.True(Engine.RunUntil(() => machine.IsComplete, 1));

        Assert.Equal(3, ticks);
        Assert.Equal(new[] { "Log: waited" }, logs);
    }

    [Fact]
    public void Stop_EndsARunningGraph_EvenInNodesReachedFromCode()
    {
        Engine.Start();
        var asset = ScriptableObject.CreateInstance<GraphNodeAsset>();
        var start = Add(asset, "Start");
        var hop = Custom(asset, "Hop", n => n.CreateNextLink("Next"));
        var spin = Custom(asset, "Spin", n => { });
        asset.AddFlowLink(start.guid, hop.guid);
        asset.AddFlowLink(hop.guid, spin.guid);
        int ticks = 0;
        bool stopped = false;
        var creator = new InvokeFlowCreator();
        // Hop moves on from code on its first tick, so Spin is reached through code, not straight
        // from Start.
        creator.AddCreator("Hop", Code(ex => ex.ActiveNext("Next")));
        creator.AddCreator("Spin", Code(ex => { ticks++; return false; }, null, () => stopped = true));
        var machine = new FlowStateMachine(asset, creator, null);
        // Stopping a machine that has not started has no effect on the Start that follows.
        machine.Stop();

        machine.Start();
        Engine.RunFrames(3);
        Assert.False(machine.IsComplete);
        machine.Stop();
        int atStop = ticks;
        Engine.RunFrames(3);

        // No tick after Stop, the stopped hook ran, and the machine counts as complete.
        Assert.Equal(atStop, ticks);
        Assert.True(stopped);
        Assert.True(machine.IsComplete);
    }

    [Fact]
    public void RuntimeRegisteredNode_KeepsItsCreator_WhenAMachineIsBuilt()
    {
        Engine.Start();
        var asset = ScriptableObject.CreateInstance<GraphNodeAsset>();
        var start = Add(asset, "Start");
        var hello = Custom(asset, "Hello", n => { });
        asset.AddFlowLink(start.guid, hello.guid);
        bool ran = false;
        // Registers the creator globally under Hello, so a machine built with an empty creator
        // still finds it.
        FlowTypeDefines.LoadForRuntime("Hello", Code(ex => ran = true));

        var machine = new FlowStateMachine(asset, new InvokeFlowCreator(), null);
        machine.Start();

        Assert.True(ran);
        Assert.True(machine.IsComplete);
    }

    [Fact]
    public void ARunEndedByAnExceptionOrCancellation_LeavesTheMachineReadyToStartAgain()
    {
        Engine.Start();
        var asset = ScriptableObject.CreateInstance<GraphNodeAsset>();
        var start = Add(asset, "Start");
        var node = Custom(asset, "Fails", n => { });
        asset.AddFlowLink(start.guid, node.guid);
        int runs = 0;
        var creator = new InvokeFlowCreator();
        // The first run throws, the second cancels, the third completes; each run leaves
        // IsComplete true, so Start can be called again.
        creator.AddCreator("Fails", Code(ex => ++runs switch
        {
            1 => throw new InvalidOperationException("boom"),
            2 => throw new OperationCanceledException(),
            _ => true
        }));
        var machine = new FlowStateMachine(asset, creator, null);
        using var logs = new CapturedLogs();

        for (int i = 0; i < 3; i++)
        {
            machine.Start();
            Assert.True(machine.IsComplete);
            Engine.Frame();
        }

        Assert.Equal(3, runs);
        // The exception and the cancellation are both logged at Exception level with type name and
        // message.
        Assert.Equal(new[] { "Exception: InvalidOperationException: boom", "Exception: OperationCanceledException: The operation was canceled." }, logs);
    }

    [Fact]
    public void Edits_LinksReplaceRemoveAndLookUp()
    {
        Engine.Start();
        var asset = ScriptableObject.CreateInstance<GraphNodeAsset>();
        var start = Add(asset, "Start");
        var a = Print(asset, "a");
        var b = Print(asset, "b");
        var loop = Add(asset, "For");
        Assert.Equal(start.guid, asset.enterEntity);

        asset.AddFlowLink(start.guid, a.guid);
        var toB = asset.AddFlowLink(start.guid, b.guid);
        // A second flow link from the same Next output replaces the first, leaving only the link
        // to b.
        Assert.Equal(new[] { toB }, asset.links);
        // A link naming a port the nodes lack returns null and is not added.
        Assert.Null(asset.AddLink(LinkEdge.LinkType.FlowLink, start.guid, "Missing", a.guid, "Enter"));
        Assert.Null(asset.AddLink(LinkEdge.LinkType.ValueLink, loop.guid, "Index", a.guid, "Missing"));
        Assert.True(asset.TryFindLinkWithFromIdAndTitle(start.guid, "Next", out var from) && from == toB);
        Assert.True(asset.TryFindLinkWithToIdAndTitle(b.guid, "Enter", out var to) && to == toB);
        Assert.False(asset.TryFindLinkWithToIdAndTitle(a.guid, "Enter", out _));
        Assert.Equal(new[] { a, b }, asset.GetNodesByType("Print"));
        Assert.Same(loop, asset.GetNodeById(loop.guid));

        // A link with no id gets one from RefreshLinkIdIfEmpty and can then be found by it.
        toB.id = null;
        asset.RefreshLinkIdIfEmpty();
        Assert.Same(toB, asset.GetLinkById(toB.id));
        // Removing a node also removes the links touching it.
        asset.RemoveEntity(b);
        Assert.Null(asset.GetNodeById(b.guid));
        Assert.Empty(asset.links);
        asset.RemoveLink(asset.AddFlowLink(a.guid, loop.guid));
        Assert.Empty(asset.links);

        var index = loop.GetByOutputTitle("Index");
        index.Set(new ValueAsset { assetType = AssetType.Int, intValue = 5 });
        Assert.Equal(5, index.Get().intValue);
    }

    [Fact]
    public void Definition_BecomesATemplateThatCreateFromCopies()
    {
        Engine.Start();
        FlowTypeDefines.Refresh();
        // LoadForEditor adds a template under the given group, built from the definition's type,
        // next titles and ports.
        FlowTypeDefines.LoadForEditor("Motion", new FlowEntity
        {
            FlowType = "Jump",
            Next = { "Landed" },
            Input = { new FlowValue { Title = "Height", Type = AssetType.Float } },
            Output = { new FlowValue { Title = "Peak", Type = AssetType.Vector3 } },
            Properties = { new FlowValue { Title = "Tags", Type = AssetType.String, Repeated = true } },
        });
        var define = FlowTypeDefines.GetAllNodes["Jump"];

        var copy = GraphNode.CreateFrom(define.Node);
        copy.GetByInputTitle("Height").value.SetValue(2.5f);

        Assert.Equal("Motion", define.GroupName);
        Assert.NotEqual(define.Node.guid, copy.guid);
        Assert.Equal(new[] { "Landed" }, copy.nextFlows);
        Assert.Equal(AssetType.Vector3, copy.GetByOutputTitle("Peak").value.assetType);
        Assert.True(copy.GetProperty("Tags").repeated);
        Assert.Equal(2.5f, copy.GetByInputTitle("Height").Get().floatValue);
        // Setting the copy's input leaves the template's at 0, so CreateFrom copies the port
        // values rather than sharing them.
        Assert.Equal(0f, define.Node.GetByInputTitle("Height").Get().floatValue);
    }
}
