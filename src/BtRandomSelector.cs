using UnityEngine;

/// <summary>
/// Runs one child picked at random each time and returns its code.
/// </summary>
public class BtRandomSelector : BtBehaviorComponent
{
  private BtBehaviorComponent[] behaviors;

  public BtRandomSelector(string name, BtBehaviorComponent[] behaviors)
  {
    this.name       = name;
    this.behaviors  = behaviors;
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    ReturnCode = behaviors[Randomize.Integer(behaviors.Length)].Behave(debugLevel);
    if (debugLevel != DebugLevel.None) { Debug.Log(name + ": " + ReturnCode); }
    return ReturnCode;
  }
}
