using System;
using UnityEngine;

/// <summary>
/// Runs the child whose index rootState returns (BTree.RootState), and fails when there is no such
/// child.
/// </summary>
public class BtRootSelector : BtBehaviorComponent
{
  private Func<int>             rootState;
  private BtBehaviorComponent[] behaviors;

  public BtRootSelector(string name, Func<int> rootState, BtBehaviorComponent[] behaviors)
  {
    this.name       = name;
    this.rootState  = rootState;
    this.behaviors  = behaviors;
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    var state = rootState();
    ReturnCode = (state >= 0 && state < behaviors.Length) ? behaviors[state].Behave(debugLevel) : BtBehavior.BehaviorReturnCode.Failure;
    if (debugLevel != DebugLevel.None) { Debug.Log(name + " (state " + state + "): " + ReturnCode); }
    return ReturnCode;
  }
}
