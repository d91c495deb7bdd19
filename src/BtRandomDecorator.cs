using System;
using UnityEngine;

/// <summary>
/// Runs its child when randomizer returns less than probability (a randomizer of 0..1 runs it
/// that share of the time), and fails otherwise.
/// </summary>
public class BtRandomDecorator : BtBehaviorComponent
{
  private float               probability;
  private Func<float>         randomizer;
  private BtBehaviorComponent behavior;

  public BtRandomDecorator(string name, float probability, Func<float> randomizer, BtBehaviorComponent behavior)
  {
    this.name         = name;
    this.probability  = probability;
    this.randomizer   = randomizer;
    this.behavior     = behavior;
  }

  public override BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    ReturnCode = (randomizer() < probability) ? behavior.Behave(debugLevel) : BtBehavior.BehaviorReturnCode.Failure;
    if (debugLevel != DebugLevel.None) { Debug.Log(name + ": " + ReturnCode); }
    return ReturnCode;
  }
}
