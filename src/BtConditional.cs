using System;
using UnityEngine;

/// <summary>
/// Succeeds when its conditional returns true and fails when it returns false.
/// </summary>
public class BtConditional : BtBehaviorComponent
{
  private Func<bool> conditional;

  public BtConditional(string name, Func<bool> conditional)
  {
    this.name         = name;
    this.conditional  = conditional;
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    ReturnCode = conditional() ? BtBehavior.BehaviorReturnCode.Success : BtBehavior.BehaviorReturnCode.Failure;
    if (debugLevel != DebugLevel.None) { Debug.Log(name + ": " + ReturnCode); }
    return ReturnCode;
  }
}
