/*
 * Extension methods on BTreeNode that edit the links between nodes of one BTree and turn a node's
 * subtree into runtime behavior components. Links are stored as positions in tree.nodes:
 * parentIndex, remoteIndex and the ordered childIndices, with -1 meaning none. Edits keep both
 * sides in step: SetParent adds to the parent's childIndices and sets parentIndex, and
 * RemoveParent undoes both. Delete detaches a node, removes it from the list and has every
 * remaining node shift its indices. CreateComponent walks children depth first, and ChildrenMin
 * and ChildrenMax decide which node types take children and how many.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;



public static class BTreeNodeExtended
{
    public static void RemovedIndex(this BTreeNode source, int indexRemoved)
    {
        if (source == null)
        { return; }
        if (source.tree == null)
        { return; }
        // Parent and child links to the removed node were cleared before it was removed, and a
        // remote index naming it is cleared here; higher indices shift down. For example, with
        // index 3 removed, a child index of 5 becomes 4.
        if (source.parentIndex > indexRemoved)
        { source.parentIndex--; }
        if (source.remoteIndex == indexRemoved)
        { source.remoteIndex = -1; }
        else if (source.remoteIndex > indexRemoved)
        { source.remoteIndex--; }
        for (int i = 0; i < source.childIndices.Count; i++)
        {
            if (source.childIndices[i] > indexRemoved)
            {
                source.childIndices[i]--;
            }
        }
    }
    public static void RemoveParent(this BTreeNode source)
    {
        if (source == null)
        { return; }
        if (source.tree == null)
        { return; }

        // When parentIndex is -1 or out of range, ParentNode yields null and nothing changes.
        var tmpParent = source.ParentNode();
        if (tmpParent == null)
        { return; }

        // RemoveChild drops this node's index from the parent's childIndices; clearing parentIndex
        // afterwards completes the unlink on both sides.
        tmpParent.RemoveChild (source);
        source.parentIndex = -1;
    }
    public static void RemoveChildren(this BTreeNode source)
    {
        if (source == null)
        { return; }
        if (source.tree == null)
        { return; }

        // ChildList returns a new list, so this loop is unaffected while each child's RemoveParent
        // removes entries from childIndices.
        var tmpChildrenList = source.ChildList ();
        foreach (var tmpChildNode in tmpChildrenList)
        {
            tmpChildNode.RemoveParent ();
        }
        // Clears any remaining indices, such as a child whose parentIndex did not point back here
        // and so was not removed by RemoveParent.
        source.childIndices.Clear ();
    }
    public static void RemoveChild(this BTreeNode source, BTreeNode childNode)
    {
        if (source == null)
        { return; }
        if (childNode == null)
        { return; }
        if (source.tree == null)
        { return; }
        if (childNode.tree != source.tree)
        { return; }
        if (childNode.tree == null)
        { return; }
        // List.Remove drops only the first matching index; a node that is not among the children
        // leaves the list unchanged.
        source.childIndices.Remove (childNode.NodeIndex ());
    }
    public static void Cleanup(this BTreeNode source)
    {
        if (source == null)
        { return; }
        if (source.tree == null)
        { return; }

        // Repairs one-sided links: a node with no children releases every node that still names it
        // as parent, and a node with no parent is removed from every node's childIndices.
        if (source.childIndices.Count <= 0)
        {
            foreach (var tmpNode in source.tree.nodes)
            {
                if (tmpNode.ParentNode () == source)
                {
                    tmpNode.RemoveParent ();
                }
            }
        }
        if (source.parentIndex < 0)
        {
            foreach (var tmpNode in source.tree.nodes)
            {
                tmpNode.RemoveChild (source);
            }
        }
    }



    public static int NodeIndex (this BTreeNode source)
    {
        if (source == null)
        { return (-1); }
        if (source.tree == null)
        { return (-1); }
        return (source.tree.NodeIndex (source));
    }

    public static void MoveChild(this BTreeNode source, BTreeNode target, int direction)
    {
        if (source == null || target == null)
        { return; }
        if (source.tree == null || target.tree == null || target.tree != source.tree)
        { return; }
        if (direction == 0)
        { return; }
        var tmpIndex = source.ChildIndex (target);
        if (tmpIndex < 0)
        { return; }
        if ((tmpIndex == 0) && (direction < 0))
        { return; }
        if ((tmpIndex == source.childIndices.Count - 1) && (direction > 0))
        { return; }
        
        // Example: childIndices [4,7,9], target 7 at position 1, direction +1. The destination is
        // Clamp(2,0,2)=2; removing position 1 gives [4,9], and inserting 7 at 2 gives [4,9,7]. A
        // larger direction is clamped to the ends.
        var tmpDestinationIndex = Mathf.Clamp (tmpIndex + direction, 0, source.childIndices.Count - 1);
        source.childIndices.RemoveAt (tmpIndex);
        source.childIndices.Insert (tmpDestinationIndex, target.NodeIndex ());
    }

    /// <summary>
    /// Returns target's position among this node's children, not its position in tree.nodes; -1
    /// when it is not a child or the trees differ.
    /// </summary>
    public static int ChildIndex(this BTreeNode source, BTreeNode target)
    {
        if (source == null || target == null)
        { return (-1); }
        if (source.tree == null || target.tree == null)
        { return (-1); }
        if (target.tree != source.tree)
        { return (-1); }
        var tmpIndex = target.NodeIndex ();
        if (tmpIndex < 0)
        { return (-1); }

        return (source.childIndices.IndexOf(tmpIndex));
    }

    public static void Delete(this BTreeNode source)
    {
        if (source == null)
        { return; }
        if (source.tree == null)
        { return; }
        // Root nodes are never deleted.
        if (source.isRoot)
        { return; }

        source.RemoveParent ();
        source.RemoveChildren ();
        // Links are cleared first, while indices are still valid. The index is read before Remove
        // because NodeIndex looks the node up in the list; afterwards every remaining node shifts
        // indices above it.
        var thisIndex = source.NodeIndex ();
        source.tree.nodes.Remove (source);
        source.tree.RemovedIndex (thisIndex);
    }

    /// <summary>
    /// Composite types (selectors and sequences) take up to 999 children, decorators one, and
    /// conditionals, actions, root actions and remote branches none; any other value gives 0.
    /// SetParent refuses a target whose maximum is 0 and replaces the single child of a one-child
    /// target.
    /// </summary>
    public static int ChildrenMax (this BTreeNode source)
    {
        if (source == null)
        { return (0); }
        switch (source.nodeType)
        {
            case BTreeNode.NodeType.Selector           : return (999);
            case BTreeNode.NodeType.SelectorParallel   : return (999);
            case BTreeNode.NodeType.SelectorRandom     : return (999);
            case BTreeNode.NodeType.Sequence           : return (999);
            case BTreeNode.NodeType.SequenceParallel   : return (999);

            case BTreeNode.NodeType.Conditional        : return (0);

            case BTreeNode.NodeType.DecoratorCounter   : return (1);
            case BTreeNode.NodeType.DecoratorInverter  : return (1);
            case BTreeNode.NodeType.DecoratorRandom    : return (1);
            case BTreeNode.NodeType.DecoratorTimer     : return (1);

            case BTreeNode.NodeType.Action             : return (0);

            case BTreeNode.NodeType.DecoratorRandomTimer: return (1);

            case BTreeNode.NodeType.RootAction         : return (0);

            case BTreeNode.NodeType.RemoteBranch       : return (0);
        }
        return (0);
    }
    
    /// <summary>
    /// CreateComponent returns null for a node that built fewer child components than this: one for
    /// composites and decorators, zero for leaf types.
    /// </summary>
    public static int ChildrenMin (this BTreeNode source)
    {
        if (source == null)
        { return (0); }
        switch (source.nodeType)
        {
            case BTreeNode.NodeType.Selector           : return (1);
            case BTreeNode.NodeType.SelectorParallel   : return (1);
            case BTreeNode.NodeType.SelectorRandom     : return (1);
            case BTreeNode.NodeType.Sequence           : return (1);
            case BTreeNode.NodeType.SequenceParallel   : return (1);

            case BTreeNode.NodeType.Conditional        : return (0);

            case BTreeNode.NodeType.DecoratorCounter   : return (1);
            case BTreeNode.NodeType.DecoratorInverter  : return (1);
            case BTreeNode.NodeType.DecoratorRandom    : return (1);
            case BTreeNode.NodeType.DecoratorTimer     : return (1);

            case BTreeNode.NodeType.Action             : return (0);

            case BTreeNode.NodeType.DecoratorRandomTimer: return (1);

            case BTreeNode.NodeType.RootAction         : return (0);

            case BTreeNode.NodeType.RemoteBranch       : return (0);
        }
        return (0);
    }

    /// <summary>
    /// Entries whose index is outside tree.nodes are skipped, so the list can be shorter than
    /// childIndices; it is empty for a null node or a node without a tree.
    /// </summary>
    public static List<BTreeNode> ChildList(this BTreeNode source)
    {
        var tmpList = new List<BTreeNode>();
        if (source == null)
        { return (tmpList); }
        if (source.tree == null)
        { return (tmpList); }

        foreach (var tmpChild in source.childIndices)
        {
            var tmpNode = source.tree.NodeAtIndex(tmpChild);
            if (tmpNode != null)
            {
                tmpList.Add (tmpNode);
            }
        }
        return (tmpList);
    }

    /// Return a newly instantiated behavior based on the treeNode type
    public static BtBehaviorComponent CreateComponent(this BTreeNode source)
    {
        if (source == null)
        { return (null); }
        
        if (source.tree == null)
        { return (null); }
        BtBehaviorComponent tmpComponent = null;
        
        var tmpChildComponents = new List<BtBehaviorComponent>();
        var tmpChildren = source.ChildList();
        // Children are built first, depth first; a child that yields null is left out, so an
        // invalid branch drops out instead of failing the whole tree.
        foreach (var tmpChild in tmpChildren)
        {
            var tmpChildBehavior = tmpChild.CreateComponent();
            if (tmpChildBehavior != null)
            {
                tmpChildComponents.Add(tmpChildBehavior);
            }
        }

        // Example: a Sequence whose only child is a decorator with no children gets a null
        // decorator, so it has 0 < 1 children and returns null too; the failure propagates upward.
        if (source.ChildrenMin() > tmpChildComponents.Count)
        { return (tmpComponent); }

        // isRoot is checked before nodeType, so a root node always becomes a BtRootSelector over
        // all its built children, given the tree's RootState as a Func<int>.
        if (source.isRoot)
        {
            tmpComponent = new BtRootSelector(source.name, new System.Func<int>(source.tree.RootState), tmpChildComponents.ToArray());
        }
        else
        {
            switch (source.nodeType)
            {
                case BTreeNode.NodeType.Selector: tmpComponent = new BtSelector(source.name, tmpChildComponents.ToArray()); break;
            
                case BTreeNode.NodeType.SelectorParallel: tmpComponent = new BtParallelSelector(source.name, tmpChildComponents.ToArray()); break;
            
                case BTreeNode.NodeType.SelectorRandom: tmpComponent = new BtRandomSelector(source.name, tmpChildComponents.ToArray()); break;
            
                case BTreeNode.NodeType.Sequence: tmpComponent = new BtSequence(source.name, tmpChildComponents.ToArray()); break;
            
                case BTreeNode.NodeType.SequenceParallel: tmpComponent = new BtParallelSequence(source.name, tmpChildComponents.ToArray()); break;
                    
                // Decorators use only tmpChildComponents[0]. ChildrenMin of 1 guarantees that it
                // exists, and any further built children are not passed on.
                case BTreeNode.NodeType.DecoratorCounter: tmpComponent = new BtCounter (source.name, source.operatorIndex, tmpChildComponents[0]); break;
                    
                case BTreeNode.NodeType.DecoratorInverter: tmpComponent = new BtInverter(source.name, tmpChildComponents[0]); break;

                // operatorIndex is handed to the tree's GetRandomizer or GetTimer to pick the
                // delegate, while floatValue or vector2Value is passed alongside.
                case BTreeNode.NodeType.DecoratorRandom: tmpComponent = new BtRandomDecorator(source.name, source.floatValue, source.tree.GetRandomizer(source.operatorIndex), tmpChildComponents[0]); break;
                    
                case BTreeNode.NodeType.DecoratorTimer: tmpComponent = new BtTimer(source.name, source.tree.GetTimer(source.operatorIndex), source.floatValue, tmpChildComponents[0]); break;
                    
                case BTreeNode.NodeType.DecoratorRandomTimer: tmpComponent = new BtRandomTimer(source.name, source.tree.GetTimer(source.operatorIndex), source.vector2Value, tmpChildComponents[0]); break;

                case BTreeNode.NodeType.Conditional:
                    // With shouldOverride set, the static ConditionalOverride or ActionOverride
                    // built from the stored override value replaces the tree's lookup by
                    // operatorIndex.
                    if (source.shouldOverride)
                    {
                        tmpComponent = new BtConditional(source.name, BTreeNode.ConditionalOverride(source.conditionalOverride));
                    }
                    else
                    {
                        tmpComponent = new BtConditional(source.name, source.tree.GetConditional(source.operatorIndex));
                    }
                    break;
                    
                case BTreeNode.NodeType.Action:
                    if (source.shouldOverride)
                    {
                        tmpComponent = new BtBehaviorAction(source.name, BTreeNode.ActionOverride(source.actionOverride));
                    }
                    else
                    {
                        tmpComponent = new BtBehaviorAction(source.name, source.tree.GetAction(source.operatorIndex));
                    }
                    break;
                    
                case BTreeNode.NodeType.RootAction:
                    tmpComponent = new BtBehaviorRootAction(source.name, source.operatorIndex, new System.Func<int, BtBehavior.BehaviorReturnCode>(source.tree.RootState));
                    break;
                    
                case BTreeNode.NodeType.RemoteBranch:
                    // isBuilding marks a RemoteBranch that is already being expanded. If the chain
                    // of remoteIndex links leads back here, the inner call finds it set and yields
                    // null instead of recursing forever. The remote node's subtree is built afresh
                    // for each RemoteBranch pointing at it.
                    if (source.isBuilding == false)
                    {
                        source.isBuilding = true;
                        var tmpTreeNode = source.tree.NodeAtIndex(source.remoteIndex);
                        if (tmpTreeNode != null)
                        {
                            tmpComponent = tmpTreeNode.CreateComponent();
                        }
                        source.isBuilding = false;
                    }
                    break;
            }
        }
        return (tmpComponent);
    }

    public static void SetParent (this BTreeNode source, BTreeNode target)
    {
        if (source == null || target == null)
        { return; }

        if (source.tree == null || target.tree == null || source.tree != target.tree)
        { return; }

        if (source.isRoot)
        { return; }

        if (target.ChildrenMax () <= 0)
        { return; }

        var targetIndex = target.NodeIndex ();
        var sourceIndex = source.NodeIndex ();
        // Refuses a target outside the list and refuses making a node its own parent.
        if (targetIndex == -1 || targetIndex == sourceIndex)
        { return; }

        // Refuses a target whose parent is this node, which would make the two nodes each other's
        // parent.
        if (target.parentIndex == sourceIndex)
        { return; }

        // A one-child target drops its current child first, so attaching a node replaces that
        // child.
        if (target.ChildrenMax () == 1)
        { target.RemoveChildren (); }

        // The node leaves its previous parent's child list before it is added to the new one.
        source.RemoveParent ();

        // Avoids a duplicate entry when the target already lists this index even though
        // parentIndex said otherwise.
        if (target.childIndices.Contains (sourceIndex))
        { return; }

        target.childIndices.Add(sourceIndex);
        source.parentIndex = targetIndex;
    }

    public static BTreeNode ParentNode(this BTreeNode source)
    {
        if (source == null)
        { return (null); }
        if (source.tree == null)
        { return (null); }
        // A parentIndex equal to the node's own index is reset to -1 as a side effect, so a node
        // is never reported as its own parent; -1 or an out-of-range index gives null.
        if (source.parentIndex == source.NodeIndex ())
        {
            source.parentIndex = -1;
        }
        return (source.tree.NodeAtIndex(source.parentIndex));
    }
    /// Serialize the nodes settings.
    public static string XmlString(this BTreeNode source)
    {
        if (source == null)
        { return (string.Empty); }
        
        var tmpString = string.Empty;
        // name and stringValue pass through SecurityElement.Escape so characters such as < and &
        // do not break the markup; enums are written as their integer values.
        tmpString += XmlUtility.XmlWithTag(System.Security.SecurityElement.Escape(source.name), "name");
        tmpString += XmlUtility.XmlWithTag((int)source.nodeType, "nodeType");
        tmpString += XmlUtility.XmlWithTag(source.parentIndex, "parentIndex");
        tmpString += XmlUtility.XmlWithTag(source.operatorIndex, "operatorIndex");
        tmpString += XmlUtility.XmlWithTag(source.floatValue, "floatValue");
        tmpString += XmlUtility.XmlWithTag(source.vector2Value, "vector2Value");
        tmpString += XmlUtility.XmlWithTag(source._position, "_position");
        tmpString += XmlUtility.XmlWithTag(source.isRoot, "isRoot");
        tmpString += XmlUtility.XmlWithTag(source.shouldOverride, "shouldOverride");
        tmpString += XmlUtility.XmlWithTag((int)source.conditionalOverride, "conditionalOverride");
        tmpString += XmlUtility.XmlWithTag((int)source.actionOverride, "actionOverride");
        tmpString += XmlUtility.XmlWithTag(System.Security.SecurityElement.Escape(source.stringValue), "stringValue");
        tmpString += XmlUtility.XmlWithTag(source.remoteIndex, "remoteIndex");
        
        var tmpChildString = string.Empty;
        // Child indices are written in order, so sibling order survives a round trip.
        foreach (var tmpChild in source.childIndices)
        {
            tmpChildString += XmlUtility.XmlWithTag(tmpChild, "childIndex");
        }
        tmpString += XmlUtility.XmlWithTag(tmpChildString, "children");
        
        return (XmlUtility.XmlWithTag(tmpString + XmlUtility.NewLine, "node"));
    }
    /// Deserialize the nodes settings.
    public static void LoadXml(this BTreeNode source, XmlNode node)
    {
        if (source == null)
        { return; }
        if (node == null)
        { return; }
        
        // Fields are read by tag name, and enum fields are cast back from the integers that
        // XmlString wrote.
        source.name = XmlUtility.NodeString(node, "name");
        source.nodeType = (BTreeNode.NodeType)XmlUtility.NodeInt(node, "nodeType");
        source.parentIndex = XmlUtility.NodeInt(node, "parentIndex");
        source.operatorIndex = XmlUtility.NodeInt(node, "operatorIndex");
        source.floatValue = XmlUtility.NodeFloat(node, "floatValue");
        source.vector2Value = XmlUtility.NodeVector2(node, "vector2Value");
        source._position = XmlUtility.NodeVector2(node, "_position");
        source.isRoot = XmlUtility.NodeBool(node, "isRoot");
        source.shouldOverride = XmlUtility.NodeBool(node, "shouldOverride");
        source.stringValue = XmlUtility.NodeString(node, "stringValue");
        source.remoteIndex = XmlUtility.NodeInt(node, "remoteIndex");
        source.conditionalOverride = (BTreeNode.ConditionalOverrideType) XmlUtility.NodeInt(node, "conditionalOverride");
        source.actionOverride = (BtBehavior.BehaviorReturnCode) XmlUtility.NodeInt(node, "actionOverride");
        
        var tmpChildren = XmlUtility.NodeSubNodeList(node, "children");
        foreach (XmlNode tmpChild in tmpChildren)
        {
            // Indices are appended without clearing childIndices first; BTree.LoadXml calls this
            // on a node it has just created.
            source.childIndices.Add(XmlUtility.NodeInt(tmpChild, "childIndex"));
        }
    }
}
