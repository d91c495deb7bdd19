using UnityEngine;

/// <summary>
/// Runs its children in order until one does not fail, and returns that one's code; fails when
/// all fail.
/// </summary>
public class BtSelector : BtBehaviorComponent
{
  private BtBehaviorComponent[] behaviors;

  public BtSelector(string name, BtBehaviorComponent[] behaviors)
  {
    this.name       = name;
    this.behaviors  = behaviors;
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    ReturnCode = BtBehavior.BehaviorReturnCode.Failure;
    foreach (var behavior in behaviors)
    {
      ReturnCode = behavior.Behave(debugLevel);
      if (ReturnCode != BtBehavior.BehaviorReturnCode.Failure) { break; }
    }
    if (debugLevel != DebugLevel.None) { Debug.Log(name + ": " + ReturnCode); }
    return ReturnCode;
  }
}
