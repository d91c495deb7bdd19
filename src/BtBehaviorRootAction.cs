/*
 * A behaviour-tree leaf that, on each tick, passes its fixed stateIndex to the rootState callback
 * and returns that call's code unchanged, logging it with the index unless debugLevel is None.
 */
using System;
using UnityEngine;

/// <summary>
/// Sets the root state to stateIndex through rootState (BTree.RootState(int)) and returns its code.
/// </summary>
public class BtBehaviorRootAction : BtBehaviorComponent
{
  private int                                      stateIndex;
  private Func<int, BtBehavior.BehaviorReturnCode> rootState;

  public BtBehaviorRootAction(string name, int stateIndex, Func<int, BtBehavior.BehaviorReturnCode> rootState)
  {
    this.name         = name;
    this.stateIndex   = stateIndex;
    this.rootState    = rootState;
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    // The callback runs on every tick, not only on the first.
    ReturnCode = rootState(stateIndex);
    if (debugLevel != DebugLevel.None) { Debug.Log(name + " (state " + stateIndex + "): " + ReturnCode); }
    return ReturnCode;
  }
}
