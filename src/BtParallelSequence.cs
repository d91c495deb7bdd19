using UnityEngine;

/// <summary>
/// Runs all its children each time: fails when any fails, succeeds when all succeed, and is
/// running otherwise.
/// </summary>
public class BtParallelSequence : BtBehaviorComponent
{
  private BtBehaviorComponent[] behaviors;

  public BtParallelSequence(string name, BtBehaviorComponent[] behaviors)
  {
    this.name       = name;
    this.behaviors  = behaviors;
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    ReturnCode = BtBehavior.BehaviorReturnCode.Success;
    foreach (var behavior in behaviors)
    {
      var code = behavior.Behave(debugLevel);
      if (code == BtBehavior.BehaviorReturnCode.Failure) { ReturnCode = code; }
      if (code == BtBehavior.BehaviorReturnCode.Running && ReturnCode == BtBehavior.BehaviorReturnCode.Success) { ReturnCode = code; }
    }
    if (debugLevel != DebugLevel.None) { Debug.Log(name + ": " + ReturnCode); }
    return ReturnCode;
  }
}
