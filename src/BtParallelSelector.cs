using UnityEngine;

/// <summary>
/// Runs all its children each time: succeeds when any succeeds, fails when all fail, and is
/// running otherwise.
/// </summary>
public class BtParallelSelector : BtBehaviorComponent
{
  private BtBehaviorComponent[] behaviors;

  public BtParallelSelector(string name, BtBehaviorComponent[] behaviors)
  {
    this.name       = name;
    this.behaviors  = behaviors;
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    ReturnCode = BtBehavior.BehaviorReturnCode.Failure;
    foreach (var behavior in behaviors)
    {
      var code = behavior.Behave(debugLevel);
      if (code == BtBehavior.BehaviorReturnCode.Success) { ReturnCode = code; }
      if (code == BtBehavior.BehaviorReturnCode.Running && ReturnCode == BtBehavior.BehaviorReturnCode.Failure) { ReturnCode = code; }
    }
    if (debugLevel != DebugLevel.None) { Debug.Log(name + ": " + ReturnCode); }
    return ReturnCode;
  }
}
