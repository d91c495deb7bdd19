/*
 * Builds small behaviour trees node by node on an inactive object, then activates it and runs
 * frames. Each test reads which conditionals and actions were called and which root state the tree
 * ends in. ObservedTree answers each call from a per-index string and appends the call to one
 * string, so a single comparison checks both order and count. Nodes refer to each other by index
 * into the tree's node list, and one test checks those indices after parenting, moving and
 * deleting.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Code = BtBehavior.BehaviorReturnCode;
using Type = BTreeNode.NodeType;

public class BehaviourTreeTests : SceneTest
{
	/// <summary>Conditional i answers answers[i] and action i returns codes[i] ('S', 'F', 'R'); calls holds the indices called.</summary>
	class ObservedTree : BTree
	{
		public string answers = "", codes = "", calls = "";
		/// <summary>
		/// Each conditional call appends "c" and its index before answering, so conditional 1
		/// followed by action 1 reads "c11".
		/// </summary>
		public override Func<bool> GetConditional(int i) { return () => { calls += "c" + i; return answers[i] == 'T'; }; }
		public override Func<Code> GetAction(int i)
		{
			// Action calls append the bare index, and any code other than 'S' or 'F' counts as
			// Running.
			return () => { calls += i; return codes[i] == 'S' ? Code.Success : codes[i] == 'F' ? Code.Failure : Code.Running; };
		}
	}

	/// <summary>An inactive tree with its root selector, as the scene holds it before it starts.</summary>
	static ObservedTree Tree()
	{
		var go = new GameObject("Tree");
		go.SetActive(false);
		var tree = go.AddComponent<ObservedTree>();
		tree.nodes.Add(new BTreeNode(Type.Selector, tree) { isRoot = true });
		tree.rootIndex = 0;
		return tree;
	}

	static BTreeNode Node(BTree tree, Type type, BTreeNode parent, int operatorIndex = 0)
	{
		var node = new BTreeNode(type, tree) { operatorIndex = operatorIndex };
		tree.nodes.Add(node);
		node.SetParent(parent);
		return node;
	}

	[Fact]
	public void ATreeBehavesOnceAFrameInTheBranchOfItsRootStateAndARootActionSwitchesIt()
	{
		var tree = Tree();
		tree.answers = "TF";
		tree.codes = "SF";
		var root = tree.nodes[0];
		var idle = Node(tree, Type.Sequence, root);
		Node(tree, Type.Conditional, idle, 0);
		Node(tree, Type.Action, idle, 0);
		Node(tree, Type.RootAction, idle, 1);
		var searching = Node(tree, Type.Selector, root);
		Node(tree, Type.Conditional, searching, 1);
		Node(tree, Type.Action, Node(tree, Type.DecoratorInverter, searching), 1);
		int changes = 0;
		tree.eventStateChanged.Subscribe(() => changes++);
		tree.gameObject.SetActive(true);

		// Root state 0 runs the root's first child. Conditional 0 answers T and action 0 succeeds,
		// so the root action built with index 1 moves the state to 1.
		Host.Frame();
		Assert.Equal("c00", tree.calls);
		Assert.Equal(1, tree.rootState);
		// State 1 runs the second child. Conditional 1 answers F, so the selector tries the
		// inverter, whose action 1 fails and is inverted; no root action is reached, so the state
		// stays 1.
		Host.Frame();
		Assert.Equal("c00c11", tree.calls);
		// No child sits at index 5, so the next frame calls nothing at all.
		tree.rootState = 5;
		Host.Frame();
		Assert.Equal("c00c11", tree.calls);
		Assert.Equal(2, changes);
	}

	/// <summary>Under root state 0 the node's result picks the state: Running keeps 0, Success 1, Failure 2.</summary>
	[Theory]
	[InlineData(Type.Selector, "FSR", 1, "01")]
	[InlineData(Type.Selector, "FF", 2, "01")]
	[InlineData(Type.Sequence, "SRS", 0, "01")]
	[InlineData(Type.Sequence, "SS", 1, "01")]
	[InlineData(Type.SelectorParallel, "FRF", 0, "012")]
	[InlineData(Type.SelectorParallel, "SRF", 1, "012")]
	[InlineData(Type.SequenceParallel, "SRS", 0, "012")]
	[InlineData(Type.SequenceParallel, "FRS", 2, "012")]
	[InlineData(Type.SelectorRandom, "SSS", 1, "")]
	public void CompositesGiveTheResultOfABehaviourTree(Type type, string codes, int state, string calls)
	{
		var tree = Tree();
		tree.codes = codes;
		// The composite's result picks the branch. Success lets the sequence reach the root action
		// for state 1. Failure makes the outer selector fall back to the root action for state 2.
		// Running stops both and keeps 0. With "FSR" a selector calls actions 0 and 1 and stops at
		// the success.
		var outcome = Node(tree, Type.Selector, tree.nodes[0]);
		var sequence = Node(tree, Type.Sequence, outcome);
		var composite = Node(tree, type, sequence);
		for (int i = 0; i < codes.Length; i++) Node(tree, Type.Action, composite, i);
		Node(tree, Type.RootAction, sequence, 1);
		Node(tree, Type.RootAction, outcome, 2);
		tree.gameObject.SetActive(true);
		Host.Frame();
		Assert.Equal(state, tree.rootState);
		// A random selector's pick can't be foreseen, so only the number of calls is checked, not
		// which action ran.
		if (calls != "") Assert.Equal(calls, tree.calls);
		else Assert.Single(tree.calls);
	}

	[Fact]
	public void DecoratorsCountDrawAndWaitBeforeRunningTheirChild()
	{
		var tree = Tree();
		tree.codes = "SSSSS";
		var all = Node(tree, Type.SequenceParallel, tree.nodes[0]);
		// The counter is built with 2 and lets action 0 run on two frames only. The random
		// decorator given 1 runs action 1 every frame, and the one left at its default never runs
		// action 2.
		Node(tree, Type.Action, Node(tree, Type.DecoratorCounter, all, 2), 0);
		var always = Node(tree, Type.DecoratorRandom, all);
		always.floatValue = 1f;
		Node(tree, Type.Action, always, 1);
		Node(tree, Type.Action, Node(tree, Type.DecoratorRandom, all), 2);
		var timer = Node(tree, Type.DecoratorTimer, all);
		timer.floatValue = 0.05f;
		Node(tree, Type.Action, timer, 3);
		var randomTimer = Node(tree, Type.DecoratorRandomTimer, all);
		randomTimer.vector2Value = new Vector2(0.05f, 0.07f);
		Node(tree, Type.Action, randomTimer, 4);
		tree.gameObject.SetActive(true);

		// In the first two frames neither timer has run out, so only actions 0 and 1 are called;
		// by the fifth frame each timer has let its action run once.
		Host.Frames(2);
		Assert.Equal("0101", tree.calls);
		Host.Frames(3);
		Assert.Equal(new[] { 2, 5, 0, 1, 1 }, Enumerable.Range(0, 5).Select(i => tree.calls.Count(c => c == '0' + i)));
	}

	[Fact]
	public void SetParentMoveChildAndDeleteKeepTheIndicesTheTreeIsBuiltFrom()
	{
		var tree = Tree();
		tree.codes = "FFSF";
		var root = tree.nodes[0];
		var selector = Node(tree, Type.Selector, root);
		var first = Node(tree, Type.Action, selector, 0);
		var gone = Node(tree, Type.Action, selector, 1);
		var inverter = Node(tree, Type.DecoratorInverter, selector);
		var last = Node(tree, Type.Action, inverter, 2);
		// First is an action, so it takes no child and its child list stays empty.
		Node(tree, Type.Action, first, 3);
		root.SetParent(selector);
		Assert.Empty(first.childIndices);
		Assert.Equal(-1, root.parentIndex);
		// An inverter holds one child, so adding a second unparents the one it had, and putting
		// last back unparents the newcomer in turn.
		var replaced = Node(tree, Type.Action, inverter, 3);
		Assert.Equal(-1, last.parentIndex);
		last.SetParent(inverter);
		Assert.Equal(-1, replaced.parentIndex);
		inverter.SetParent(inverter);
		var remote = Node(tree, Type.RemoteBranch, null);
		remote.remoteIndex = gone.NodeIndex();

		// The selector's children start as 2, 3, 4, and the two moves leave the inverter ahead of
		// first.
		selector.MoveChild(inverter, -2);
		selector.MoveChild(inverter, -1);
		gone.Delete();
		// Nine nodes stand before the deletes and eight after, so deleting the root removes
		// nothing. Deleting gone, index 3, shifts each higher index down by one: the inverter
		// becomes 3 and last becomes 4. The remote branch that pointed at gone is cleared to -1.
		root.Delete();
		Assert.Equal(8, tree.nodes.Count);
		Assert.Equal(-1, remote.remoteIndex);
		Assert.Equal(new[] { 3, 2 }, selector.childIndices);
		Assert.Equal(new[] { 4 }, inverter.childIndices);
		Assert.Equal(3, last.parentIndex);

		tree.gameObject.SetActive(true);
		// State 0 runs the selector. The inverter's action 2 answers S and is inverted to failure,
		// so first's action 0 runs next.
		Host.Frame();
		Assert.Equal("20", tree.calls);
	}

	[Fact]
	public void ATreeLoadedFromItsXmlBehavesAsTheOneSaved()
	{
		var saved = Tree();
		var idle = Node(saved, Type.Sequence, saved.nodes[0]);
		var check = Node(saved, Type.Conditional, idle, 1);
		check.shouldOverride = true;
		// XML requires the ampersand to be escaped, so the name checks that escaping survives the
		// round trip.
		check.name = "Near & far";
		var timer = Node(saved, Type.DecoratorTimer, idle);
		timer.floatValue = 0.05f;
		Node(saved, Type.Action, timer, 0);
		Node(saved, Type.RootAction, idle, 1);
		var searching = Node(saved, Type.Selector, saved.nodes[0]);
		var fail = Node(saved, Type.Action, searching, 0);
		fail.shouldOverride = true;
		fail.actionOverride = Code.Failure;
		Node(saved, Type.Action, searching, 1);

		var loaded = Tree();
		// The loaded tree has no answers, so calling the overridden conditional would index an
		// empty string and throw.
		loaded.codes = "SS";
		loaded.LoadXml(saved.XmlString());
		Assert.Equal(saved.XmlString(), loaded.XmlString());
		loaded.gameObject.SetActive(true);
		// For two frames the timer holds back action 0, so nothing is called and the state stays
		// 0. On the third frame action 0 runs and the root action moves the state to 1.
		Host.Frames(2);
		Assert.Equal(0, loaded.rootState);
		Assert.Equal("", loaded.calls);
		Host.Frame();
		Assert.Equal(1, loaded.rootState);
		// In state 1 the overridden action fails without being called, so the selector goes on to
		// action 1, and the calls read "01".
		Host.Frame();
		Assert.Equal("01", loaded.calls);
	}
}
