/*
 * Serializable data record for one behavior-tree node: its kind, editor position, parent and child
 * links stored as integer indices, and per-kind settings. Static helpers turn the stored override
 * settings into delegates that return fixed results. The Name and OperatorIndex setters raise a
 * change flag only on real edits, and hasChanged reports that flag once and then clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class BTreeNode
{
    public enum NodeType
    {
        Selector,
        SelectorParallel,
        SelectorRandom,
        Sequence,
        SequenceParallel,
        Conditional,
        DecoratorCounter,
        DecoratorInverter,
        DecoratorRandom,
        DecoratorTimer,
        Action,
        DecoratorRandomTimer,
        RootAction,
        RemoteBranch
    }

    public enum ConditionalOverrideType
    {
        False,
        True
    }

    public BTree tree;

    public string name = string.Empty;
    public NodeType nodeType;
    public Vector2 _position = new Vector2(300, 300);
    /// <summary>
    /// Starts at -1, meaning no parent index has been assigned yet.
    /// </summary>
    public int parentIndex = -1;
    public List<int> childIndices = new List<int>();
    public int operatorIndex;
    public string stringValue = string.Empty;
    public float floatValue;
    /// <summary>
    /// Starts at -1, meaning no remote index has been assigned yet.
    /// </summary>
    public int remoteIndex = -1;
    public Vector2 vector2Value = Vector2.zero;
    public BTreeNode.ConditionalOverrideType conditionalOverride = ConditionalOverrideType.True;

    #region Action Override
    public BtBehavior.BehaviorReturnCode actionOverride = BtBehavior.BehaviorReturnCode.Success;

    /// <summary>
    /// Maps a stored result code to one of the constant methods below; for example, Running yields
    /// ActionRunning, which returns Running on every call. Any unlisted value falls back to
    /// ActionFailure.
    /// </summary>
    public static Func<BtBehavior.BehaviorReturnCode> ActionOverride(BtBehavior.BehaviorReturnCode thisType)
    {
        switch (thisType)
        {
            case BtBehavior.BehaviorReturnCode.Success:
                return ActionSuccess;
            case BtBehavior.BehaviorReturnCode.Failure:
                return ActionFailure;
            case BtBehavior.BehaviorReturnCode.Running:
                return ActionRunning;
            default:
                return ActionFailure;
        }
    }

    public static BtBehavior.BehaviorReturnCode ActionSuccess()
    {
        return BtBehavior.BehaviorReturnCode.Success;
    }

    public static BtBehavior.BehaviorReturnCode ActionFailure()
    {
        return BtBehavior.BehaviorReturnCode.Failure;
    }

    public static BtBehavior.BehaviorReturnCode ActionRunning()
    {
        return BtBehavior.BehaviorReturnCode.Running;
    }
    #endregion

    #region Conditional Override
    /// <summary>
    /// Unlike ActionOverride, an unlisted value falls back to ConditionalTrue, which matches the
    /// field's default of True.
    /// </summary>
    public static Func<bool> ConditionalOverride(BTreeNode.ConditionalOverrideType thisType)
    {
        switch (thisType)
        {
            case BTreeNode.ConditionalOverrideType.True:
                return ConditionalTrue;
            case BTreeNode.ConditionalOverrideType.False:
                return ConditionalFalse;
            default:
                return ConditionalTrue;
        }
    }

    public static bool ConditionalTrue()
    {
        return true;
    }

    public static bool ConditionalFalse()
    {
        return false;
    }
    #endregion

    public bool isRoot;
    public bool shouldOverride;
    /// <summary>
    /// Excluded from serialization, so this flag is not saved with the node.
    /// </summary>
    [NonSerialized]
    public bool isBuilding;

    private bool _hasChanged;

    // --- Named Property ---
    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            // Assigning the same name leaves the change flag untouched, so only real edits are
            // reported.
            if (this.name == value)
            {
                return;
            }
            this.name = value;
            this._hasChanged = true;
        }
    }

    // --- Operator Index ---
    public int OperatorIndex
    {
        get
        {
            return this.operatorIndex;
        }
        set
        {
            if (this.operatorIndex == value)
            {
                return;
            }
            this.operatorIndex = value;
            this._hasChanged = true;
        }
    }

    /// <summary>
    /// Leaves tree null; use the two-argument constructor to attach the node to a tree.
    /// </summary>
    public BTreeNode(BTreeNode.NodeType thisType)
    {
        this.nodeType = thisType;
    }

    public BTreeNode(BTreeNode.NodeType thisType, BTree thisTree)
    {
        this.tree = thisTree;
        this.nodeType = thisType;
    }

    /// <summary>
    /// Reading this consumes the flag: the first read after an edit returns true and clears it, so
    /// the next read returns false. Writing the public fields directly never sets the flag.
    /// </summary>
    public bool hasChanged
    {
        get
        {
            if (this._hasChanged)
            {
                this._hasChanged = false;
                return true;
            }
            return false;
        }
    }
}
