/*
 * Builds a tree of named nodes in one of two ways. The public constructor mirrors an XmlNode and
 * recursively wraps each of its element children. createDBNode builds a tree by hand, one named
 * node at a time, attaching each new node to the given parent. Every node keeps a back-reference
 * to its parent, its own child list, its name and a validity flag; after construction, only
 * addChildNode (reached only through createDBNode) changes a node.
 */
using System.Collections.Generic;
using System.Xml;
using Autodesk.Civil3D;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    public class DBNode
    {
        public DBNode(DBNode parentNode, XmlNode node)
        {
            m_parentNode = parentNode;
            // With a null node the name and child list stay null and IsValid is false, so
            // ChildNodes then returns null rather than an empty list.
            if (node != null)
            {
                m_strNodeName = node.Name;
                m_listofChildNodes = new List<DBNode>();
                // The recursion runs inside prepareChildren, so the whole subtree is built before
                // this constructor returns; passing an XmlDocument rather than its root element
                // gives IsValid false and no children, since only Element nodes pass the type
                // check.
                m_bValidNode = prepareChildren(node);
            }
        }


        public static DBNode createDBNode(ref DBNode parentNode, string nodeName)
        {
            DBNode newNode = new DBNode(parentNode, nodeName);
            if (parentNode != null)
            {
                parentNode.addChildNode(newNode);
            }
            return newNode;
        }

        private DBNode(DBNode parentNode, string nodeName)
        {
            m_parentNode = parentNode;
            m_strNodeName = nodeName;
            m_bValidNode = true;
            m_listofChildNodes = new List<DBNode>();
        }

        private void addChildNode(DBNode childNode)
        {
            if (m_listofChildNodes == null)
            {
                m_listofChildNodes = new List<DBNode>();
            }
            m_listofChildNodes.Add(childNode);
        }

        private bool prepareChildren(XmlNode node)
        {
            bool bPrepared = false;
            if (node == null || node.NodeType != XmlNodeType.Element || node.ChildNodes == null || m_listofChildNodes == null)
            {
                return bPrepared;
            }
            bPrepared = true;
            foreach (XmlNode childeNode in node.ChildNodes)
            {
                // Text, comment and other non-element children are skipped, so only element names
                // reach the tree.
                if (childeNode.NodeType == XmlNodeType.Element)
                {
                    DBNode tempNode = new DBNode(this, childeNode);
                    m_listofChildNodes.Add(tempNode);
                }
            }
            return bPrepared;
        }

        public DBNode Parent
        {
            get
            {
                return m_parentNode;
            }
        }

        public IList<DBNode> ChildNodes
        {
            get
            {
                return m_listofChildNodes;
            }
        }

        public string Name
        {
            get
            {
                return m_strNodeName;
            }
        }

        public bool IsValid
        {
            get
            {
                return m_bValidNode;
            }
        }

        private DBNode m_parentNode;
        private IList<DBNode> m_listofChildNodes;
        private string m_strNodeName;
        private bool m_bValidNode;
    }
}
