/*
 * A decorator node that runs its one child each tick and flips a finished result; a child still
 * Running passes through, so the inverter waits with it.
 */
using UnityEngine;

/// <summary>
/// Turns its child's Success into Failure and Failure into Success; Running stays.
/// </summary>
public class BtInverter : BtBehaviorComponent
{
  private BtBehaviorComponent behavior;

  public BtInverter(string name, BtBehaviorComponent behavior)
  {
    this.name       = name;
    this.behavior   = behavior;
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    ReturnCode = behavior.Behave(debugLevel);
    // A child Success becomes Failure here; the else stops the second test from turning that
    // Failure back into Success.
    if (ReturnCode == BtBehavior.BehaviorReturnCode.Success)      { ReturnCode = BtBehavior.BehaviorReturnCode.Failure; }
    else if (ReturnCode == BtBehavior.BehaviorReturnCode.Failure) { ReturnCode = BtBehavior.BehaviorReturnCode.Success; }
    if (debugLevel != DebugLevel.None) { Debug.Log(name + ": " + ReturnCode); }
    return ReturnCode;
  }
}
