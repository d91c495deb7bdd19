using UnityEngine;

/// <summary>
/// Runs its children in order until one does not succeed, and returns that one's code; succeeds
/// when all succeed.
/// </summary>
public class BtSequence : BtBehaviorComponent
{
  private BtBehaviorComponent[] behaviors;

  public BtSequence(string name, BtBehaviorComponent[] behaviors)
  {
    this.name       = name;
    this.behaviors  = behaviors;
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    ReturnCode = BtBehavior.BehaviorReturnCode.Success;
    foreach (var behavior in behaviors)
    {
      ReturnCode = behavior.Behave(debugLevel);
      if (ReturnCode != BtBehavior.BehaviorReturnCode.Success) { break; }
    }
    if (debugLevel != DebugLevel.None) { Debug.Log(name + ": " + ReturnCode); }
    return ReturnCode;
  }
}
