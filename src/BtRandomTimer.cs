/*
 * A behaviour-tree decorator that holds its child back for a random wait, reporting Running
 * meanwhile, then runs the child until it finishes and draws the next wait.
 */
using System;
using UnityEngine;

/// <summary>
/// A BtTimer whose wait is drawn anew, between range.x and range.y seconds, at the start and after
/// each finish of its child.
/// </summary>
public class BtRandomTimer : BtBehaviorComponent
{
  private Func<float>         timer;
  private Vector2             range;
  private float               waitTime;
  private float               lastTime;
  private BtBehaviorComponent behavior;

  public BtRandomTimer(string name, Func<float> timer, Vector2 range, BtBehaviorComponent behavior)
  {
    this.name       = name;
    this.timer      = timer;
    this.range      = range;
    this.behavior   = behavior;
    lastTime        = timer();
    // Randomize.Float gives 0 up to, not including, the span, so a range of (2, 5) gives a wait
    // from 2 up to 5 seconds.
    waitTime        = range.x + Randomize.Float(range.y - range.x);
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    var time = timer();
    ReturnCode = BtBehavior.BehaviorReturnCode.Running;
    if (time - lastTime >= waitTime)
    {
      ReturnCode = behavior.Behave(debugLevel);
      if (ReturnCode != BtBehavior.BehaviorReturnCode.Running)
      {
        // Only a finished child restarts the wait, so a child that is still Running is ticked
        // again on the next frame with no wait.
        lastTime = time;
        waitTime = range.x + Randomize.Float(range.y - range.x);
      }
    }
    if (debugLevel != DebugLevel.None) { Debug.Log(name + " (wait " + waitTime + "): " + ReturnCode); }
    return ReturnCode;
  }
}
