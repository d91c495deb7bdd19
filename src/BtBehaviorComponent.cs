/*
 * Abstract base for runnable behavior-tree parts; each subclass implements Behave, returning a
 * result code at a given debug level.
 */
using UnityEngine;

public abstract class BtBehaviorComponent
{
  public enum DebugLevel
  {
    None,
    Basic,
    Intermediate,
    Verbose
  }

  protected string    name = string.Empty;

  protected BtBehavior.BehaviorReturnCode ReturnCode;

  public BtBehaviorComponent()
  {
  }

  public abstract BtBehavior.BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel);
}
