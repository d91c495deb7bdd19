using UnityEngine;

/// <summary>
/// Runs its child for its first maxCount ticks and returns the child's code; every tick after
/// those fails without running the child.
/// </summary>
public class BtCounter : BtBehaviorComponent
{
  private int                 maxCount;
  private int                 count;
  private BtBehaviorComponent behavior;

  public BtCounter(string name, int maxCount, BtBehaviorComponent behavior)
  {
    this.name       = name;
    this.maxCount   = maxCount;
    this.behavior   = behavior;
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    ReturnCode = BtBehavior.BehaviorReturnCode.Failure;
    if (count < maxCount)
    {
      count++;
      ReturnCode = behavior.Behave(debugLevel);
    }
    if (debugLevel != DebugLevel.None) { Debug.Log(name + " (" + count + "/" + maxCount + "): " + ReturnCode); }
    return ReturnCode;
  }
}
