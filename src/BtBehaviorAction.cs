/*
 * A leaf node of the behaviour tree whose result comes from a delegate called once each tick.
 */
using System;
using UnityEngine;

/// <summary>
/// Returns what its action returns.
/// </summary>
public class BtBehaviorAction : BtBehaviorComponent
{
  private Func<BtBehavior.BehaviorReturnCode> action;

  public BtBehaviorAction(string name, Func<BtBehavior.BehaviorReturnCode> action)
  {
    this.name     = name;
    this.action   = action;
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    // Kept in ReturnCode as well as returned; logged at any debug level but None.
    ReturnCode = action();
    if (debugLevel != DebugLevel.None) { Debug.Log(name + ": " + ReturnCode); }
    return ReturnCode;
  }
}
