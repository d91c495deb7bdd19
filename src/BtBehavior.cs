/// <summary>
/// A behaviour tree built from BTree's nodes; BTree calls Behave once a frame, which runs the root.
/// </summary>
public class BtBehavior
{
  /// <summary>
  /// Saved as integers (BTreeNode.actionOverride), so new codes go at the end.
  /// </summary>
  public enum BehaviorReturnCode
  {
    Failure,
    Success,
    Running
  }

  private BtRootSelector  root;

  public BtBehavior(BtRootSelector root)
  {
    this.root = root;
  }

  public BehaviorReturnCode Behave(BtBehaviorComponent.DebugLevel debugLevel)
  {
    return root.Behave(debugLevel);
  }
}
