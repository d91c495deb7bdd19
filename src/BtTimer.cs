using System;
using UnityEngine;

/// <summary>
/// Waits until timer has moved waitTime on from the start (the tree's build) or from the child's
/// last finish, running meanwhile; then runs its child, every tick while the child runs, and starts
/// the next wait when the child succeeds or fails.
/// </summary>
public class BtTimer : BtBehaviorComponent
{
  private Func<float>         timer;
  private float               waitTime;
  private float               lastTime;
  private BtBehaviorComponent behavior;

  public BtTimer(string name, Func<float> timer, float waitTime, BtBehaviorComponent behavior)
  {
    this.name       = name;
    this.timer      = timer;
    this.waitTime   = waitTime;
    this.behavior   = behavior;
    lastTime        = timer();
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    var time = timer();
    ReturnCode = BtBehavior.BehaviorReturnCode.Running;
    if (time - lastTime >= waitTime)
    {
      ReturnCode = behavior.Behave(debugLevel);
      if (ReturnCode != BtBehavior.BehaviorReturnCode.Running) { lastTime = time; }
    }
    if (debugLevel != DebugLevel.None) { Debug.Log(name + ": " + ReturnCode); }
    return ReturnCode;
  }
}
