/*
 * Extension methods on BTree that query and maintain its flat nodes list, build and tick the
 * runtime behavior, and write the tree to XML and read it back. Nodes refer to each other by their
 * position in nodes, so removing a node must be followed by RemovedIndex to shift the stored
 * indices. XmlString writes nodes in list order, so LoadXml rebuilds the same positions.
 * TreeUpdate does nothing until TreeInit has built behavior from the root node's component tree.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;



public static class BTreeExtended
{
    /// <summary>
    /// Call after a node has been taken out of nodes, as BTreeNodeExtended.Delete does; each
    /// remaining node shifts its own stored indices above indexRemoved.
    /// </summary>
    public static void RemovedIndex(this BTree source, int indexRemoved)
    {
        if (source == null)
        { return; }
        foreach (var tmp in source.nodes)
        {
            tmp.RemovedIndex(indexRemoved);
        }
    }

    /// Return the index or -1
    public static int NodeIndex(this BTree source, BTreeNode node)
    {
        if (source == null)
        { return (-1); }
        if (node == null)
        { return (-1); }
        return (source.nodes.IndexOf(node));
    }

    /// Return the node or null
    public static BTreeNode NodeAtIndex(this BTree source, int index)
    {
        if (source == null)
        { return (null); }
        if (index < 0)
        { return (null); }
        if (index >= source.nodes.Count)
        { return (null); }
        return (source.nodes[index]);
    }

    /// Return the node or null
    public static BTreeNode NodeWithtName(this BTree source, string name)
    {
        if (source == null)
        { return (null); }
        foreach (var tmp in source.nodes)
        {
            if (tmp.name == name)
            { return (tmp); }
        }
        return (null);
    }

    public static List<BTreeNode> NodeList(this BTree source)
    {
        if (source == null)
        { return null; }
        var tmpList = new List<BTreeNode>();
        // Returns a separate list, so callers can add or remove entries without changing the
        // tree's own nodes.
        tmpList.AddRange(source.nodes.ToArray());
        return tmpList;
    }

    /// Return all branch indices
    public static List<int> BranchIndexList(this BTree source)
    {
        if (source == null)
        { return (null); }
        var nodeTypeList = new List<string>();
        nodeTypeList.AddRange(System.Enum.GetNames (typeof (BTreeNode.NodeType)));
        var indexList = new List<int>();
        foreach (var tmpNode in source.nodes)
        {
            // Skips nodes whose name equals a NodeType member name, the root, RemoteBranch nodes
            // and indices already collected; the result is in list order.
            if (!nodeTypeList.Contains(tmpNode.name) && !tmpNode.isRoot && (tmpNode.nodeType != BTreeNode.NodeType.RemoteBranch) && !indexList.Contains(tmpNode.NodeIndex()))
            { indexList.Add(tmpNode.NodeIndex()); }
        }
        return (indexList);
    }

    /// Return all branch names
    public static List<string> BranchNameList(this BTree source, List<int> sourceList)
    {
        if (source == null)
        { return (null); }
        var tmpStringList = new List<string>();
        foreach (var tmpIndex in sourceList)
        {
            var tmpNode = source.NodeAtIndex(tmpIndex);
            // An index outside nodes gives the name "unknown", so the result has one entry per
            // index in sourceList, in the same order.
            tmpStringList.Add(tmpNode != null? tmpNode.name: "unknown");
        }
        return (tmpStringList);
    }



    public static void TreeInit(this BTree source)
    {
        if (source == null)
        { return; }
        if (source.rootIndex < 0)
        {
            Debug.Log ("No rootIndex");
            return;
        }
        
        var tmpRootNode = source.NodeAtIndex (source.rootIndex);
        if (tmpRootNode == null)
        {
            Debug.Log ("No Root Node");
            return;
        }
        // Building the root component builds its whole subtree recursively; null means the root
        // had fewer usable children than its minimum.
        var tmpComponent = tmpRootNode.CreateComponent ();
        if (tmpComponent == null)
        {
            Debug.Log ("No rootBehavior");
            return;
        }
        // Only a node flagged isRoot is built as a BtRootSelector, so a rootIndex naming any other
        // node stops here and leaves behavior unchanged.
        if (! (tmpComponent is BtRootSelector))
        {
            Debug.Log ("No rootBehavior");
            return;
        }
        source.behavior = new BtBehavior ((BtRootSelector)tmpComponent);
    }
    public static void Cleanup(this BTree source)
    {
        if (source == null)
        { return; }
        if (source.nodes.Count <= 0)
        { return; }
        foreach (var tmpNode in source.nodes)
        {
            tmpNode.Cleanup ();
        }
    }
    public static void TreeUpdate(this BTree source)
    {
        if (source == null)
        { return; }
        // Nothing runs until TreeInit has set behavior.
        if (source.behavior == null)
        { return; }
        source.behavior.Behave (source.debugingLevel);
    }



    /// Serialize the tree settings.
    public static string XmlString(this BTree source)
    {
        if (source == null)
        { return (string.Empty); }

        var tmpString = string.Empty;
        tmpString += XmlUtility.XmlWithTag(source.rootIndex, "rootIndex");

        var tmpNodesString = string.Empty;
        foreach (var tmpNode in source.nodes)
        {
            tmpNodesString += tmpNode.XmlString ();
        }
        // The output is a tree element holding rootIndex and nodes, with one node element per node
        // in list order; LoadXml reads the same layout.
        tmpString += XmlUtility.XmlWithTag(tmpNodesString + XmlUtility.NewLine, "nodes");

        return (XmlUtility.XmlWithTag(tmpString + XmlUtility.NewLine, "tree"));
    }

    /// Deserialize the tree settings.
    public static void LoadXml(this BTree source, string xmlString)
    {
        if (source == null)
        { return; }
        if (xmlString.Length <= 0)
        { return; }
        
        try
        {
            var tmpDoc = new XmlDocument();
            // A malformed string throws here, before nodes is cleared, so the existing tree is
            // kept; an exception after the clear leaves the nodes added so far. Every exception is
            // swallowed.
            tmpDoc.LoadXml(xmlString);
            
            source.nodes.Clear ();
            
            source.rootIndex = XmlUtility.NodeInt(XmlUtility.FindNode(tmpDoc, "tree"), "rootIndex");
            
            var tmpNodeList = XmlUtility.NodeSubNodeList(XmlUtility.FindNode(tmpDoc, "tree"), "nodes");
            foreach (XmlNode tmpNode in tmpNodeList)
            {
                // Nodes are appended in document order, so each one lands at the index that saved
                // parent, child and remote indices refer to; the Selector type is replaced by the
                // loaded nodeType.
                var tmpTreeNode = new BTreeNode (BTreeNode.NodeType.Selector, source);
                source.nodes.Add (tmpTreeNode);
                tmpTreeNode.LoadXml (tmpNode);
            }
        }
        catch (System.Exception)
        {}
    }
}
