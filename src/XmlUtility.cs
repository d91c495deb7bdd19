/*
 * Serializes Unity vectors, quaternions, transforms, game objects, colliders and physic materials
 * to XML text by string concatenation, and reads them back from a parsed System.Xml tree. Writers
 * nest: a GameObject writes its active flag, escaped name and layer, then its Transform, then its
 * collider, which dispatches on its concrete type and may add its physic material. Readers mirror
 * this with FromXmlNode, finding each short tag through the recursive FindNode search and
 * converting InnerText with Convert. A missing tag falls back to zero, empty or false. Round trips
 * depend on both sides using the same tag names.
 */
using System;
using System.Xml;
using UnityEngine;

public static class XmlUtility
{
	
	/// <summary>
	/// Shared padding width for every writer below. PadLeft treats it as a total line width, not a
	/// tab count: with 12, the 10-character line "&lt;A&gt;1&lt;/A&gt;\r\n" gains two leading tabs,
	/// and a line of 12 or more characters gains none.
	/// </summary>
	public static int IndentAmount = 0;
	public static string NewLine{ get{ return "\r\n"; } }

	
	/// <summary>
	/// Writes lowercase true or false, which Convert.ToBoolean in NodeBool accepts.
	/// </summary>
	public static string XmlWithTag( this bool thisValue, string xmlTag )
	{
		return ( "<" + xmlTag + ">" + (thisValue?"true":"false") + "</" + xmlTag + ">" + NewLine ).PadLeft(IndentAmount, '\t');
	}
	public static string XmlWithTag( this int thisValue, string xmlTag )
	{
		return ( "<" + xmlTag + ">" + thisValue + "</" + xmlTag + ">" + NewLine ).PadLeft(IndentAmount, '\t');
	}
	public static string XmlWithTag( this float thisValue, string xmlTag )
	{
		// The number is formatted with the current culture, the culture Convert.ToSingle also uses
		// when NodeFloat reads it, so reading matches writing only when both use the same decimal
		// separator.
		return ( "<" + xmlTag + ">" + thisValue + "</" + xmlTag + ">" + NewLine ).PadLeft(IndentAmount, '\t');
	}
	
	public static string XmlWithTag( this string thisValue, string xmlTag )
	{
		// The value is inserted as is, so text that may hold markup characters such as < or & is
		// escaped by the caller.
		return ( "<" + xmlTag + ">" + thisValue + "</" + xmlTag + ">" + NewLine ).PadLeft(IndentAmount, '\t');
	}
	/// <summary>
	/// Prepends the XML declaration and a CRLF; source itself is not checked or changed.
	/// </summary>
	public static string XmlWithHeader( this string source )
	{
		return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + NewLine + source;
	}
	
	
	
	public static string NodeString( this XmlNode xmlNode, string nodeName )
	{
		// FindNode may return the node itself or any descendant, so the first match in its search
		// order is the one whose InnerText is read.
		XmlNode foundNode = xmlNode.FindNode( nodeName );
		if(foundNode != null) return foundNode.InnerText;
		return String.Empty;
	}
	public static int NodeInt( this XmlNode xmlNode, string nodeName )
	{
		XmlNode foundNode = xmlNode.FindNode( nodeName );
		// A missing node gives 0; text that Convert.ToInt32 cannot parse, including empty text,
		// throws FormatException, and values outside the int range throw OverflowException.
		if(foundNode != null) return Convert.ToInt32( foundNode.InnerText );
		return 0;
	}
	public static float NodeFloat( this XmlNode xmlNode, string nodeName )
	{
		XmlNode foundNode = xmlNode.FindNode( nodeName );
		if(foundNode != null) return Convert.ToSingle( foundNode.InnerText );
		return 0F;
	}
	public static double NodeDouble( this XmlNode xmlNode, string nodeName )
	{
		XmlNode foundNode = xmlNode.FindNode( nodeName );
		if(foundNode != null) return Convert.ToDouble( foundNode.InnerText );
		return 0F;
	}
	public static bool NodeBool( this XmlNode xmlNode, string nodeName )
	{
		XmlNode foundNode = xmlNode.FindNode( nodeName );
		// Any letter case of true or false parses; other text throws FormatException.
		if(foundNode != null)
			return Convert.ToBoolean( foundNode.InnerText );
		return false;
	}
	
	
	
	
	
	
	/// <summary>
	/// The list overloads search each list entry in order and take the first hit. A null list,
	/// which NodeSubNodeList returns for a missing parent, gives the same defaults as a missing
	/// node.
	/// </summary>
	public static string NodeString( this XmlNodeList xmlNodeList, string nodeName )
	{
		XmlNode foundNode = xmlNodeList.FindNode( nodeName );
		if(foundNode != null) return foundNode.InnerText;
		return String.Empty;
	}
	public static int NodeInt( this XmlNodeList xmlNodeList, string nodeName )
	{
		XmlNode foundNode = xmlNodeList.FindNode( nodeName );
		if(foundNode != null) return Convert.ToInt32( foundNode.InnerText );
		return 0;
	}
	public static float NodeFloat( this XmlNodeList xmlNodeList, string nodeName )
	{
		XmlNode foundNode = xmlNodeList.FindNode( nodeName );
		if(foundNode != null) return Convert.ToSingle( foundNode.InnerText );
		return 0F;
	}
	public static double NodeDouble( this XmlNodeList xmlNodeList, string nodeName )
	{
		XmlNode foundNode = xmlNodeList.FindNode( nodeName );
		if(foundNode != null) return Convert.ToDouble( foundNode.InnerText );
		return 0F;
	}
	public static bool NodeBool( this XmlNodeList xmlNodeList, string nodeName )
	{
		XmlNode foundNode = xmlNodeList.FindNode( nodeName );
		if(foundNode != null) return Convert.ToBoolean( foundNode.InnerText );
		return false;
	}
	
	public static Vector3 NodeVector3( this XmlNodeList xmlNodeList, string nodeName){
		XmlNode foundNode = xmlNodeList.FindNode( nodeName );
		if(foundNode != null) 
		{
			// FindNode matches a node by its own name first, so passing the found node and the
			// same name reads X, Y and Z from that node's children.
			return foundNode.NodeVector3(nodeName);
		}
		return Vector3.zero;
	}
	

	public static string XmlWithTag( this Vector2 thisValue, string xmlTag ){
		// Opening and closing tags each get their own padded line: (1, 2) under P gives <P>,
		// <X>1</X>, <Y>2</Y>, </P>, each followed by CRLF.
		return (
			"<" + xmlTag + ">" + NewLine
			).PadLeft(IndentAmount, '\t') +
				thisValue.x.XmlWithTag("X") +
				thisValue.y.XmlWithTag("Y") +
			("</" + xmlTag + ">" + NewLine).PadLeft(IndentAmount, '\t');
	}
	/// <summary>
	/// Writes only the component elements, for callers that supply their own wrapping tag.
	/// </summary>
	public static string Xml( this Vector2 thisValue ){
		return thisValue.x.XmlWithTag("X") +
			   thisValue.y.XmlWithTag("Y");
	}
	
	public static  Vector2 NodeVector2( this XmlNode xmlNode, string parentNodeName )
	{
		Vector2 vector2 = Vector2.zero;
		// A null node gives (0, 0). A missing parent element makes NodeSubNodeList return null, so
		// both NodeFloat calls read 0; a missing X or Y alone zeroes just that component.
		if(xmlNode == null) return vector2;
			XmlNodeList xmlNodeList = xmlNode.NodeSubNodeList( parentNodeName );
			vector2.x = xmlNodeList.NodeFloat("X");
			vector2.y = xmlNodeList.NodeFloat("Y");
		return vector2;
	}
	
	
	public static string XmlWithTag( this Vector3 thisValue, string xmlTag ){
		return (
			"<" + xmlTag + ">" + NewLine
			).PadLeft(IndentAmount, '\t') +
				thisValue.x.XmlWithTag("X") +
				thisValue.y.XmlWithTag("Y") +
				thisValue.z.XmlWithTag("Z") +
			("</" + xmlTag + ">" + NewLine).PadLeft(IndentAmount, '\t');
	}
	public static string Xml( this Vector3 thisValue ){
		return thisValue.x.XmlWithTag("X") +
			   thisValue.y.XmlWithTag("Y") +
			   thisValue.z.XmlWithTag("Z");
	}
	
	public static  Vector3 NodeVector3( this XmlNode xmlNode, string parentNodeName )
	{
		Vector3 vector3 = Vector3.zero;
		if(xmlNode == null) return vector3;
			// When several elements share parentNodeName, the one FindNode reaches first is read.
			XmlNodeList xmlNodeList = xmlNode.NodeSubNodeList( parentNodeName );
			vector3.x = xmlNodeList.NodeFloat("X");
			vector3.y = xmlNodeList.NodeFloat("Y");
			vector3.z = xmlNodeList.NodeFloat("Z");
		return vector3;
	}
	
	public static string XmlWithTag( this Quaternion thisValue, string xmlTag ){
		// Unlike the vector writers, the wrapping tags get neither padding nor a line break; only
		// the four component lines end in CRLF.
		return ( "<" + xmlTag + ">" ) +
				thisValue.x.XmlWithTag("X") +
				thisValue.y.XmlWithTag("Y") +
				thisValue.z.XmlWithTag("Z") +
				thisValue.w.XmlWithTag("W") +
				( "</" + xmlTag + ">" );
	}
	public static string Xml( this Quaternion thisValue ){
		return thisValue.x.XmlWithTag("X") +
			   thisValue.y.XmlWithTag("Y") +
			   thisValue.z.XmlWithTag("Z") +
			   thisValue.w.XmlWithTag("W");
	}


	public static  Quaternion NodeQuaternion( this XmlNode xmlNode, string parentNodeName ){
		Quaternion quat = Quaternion.identity;
		// A null node gives identity. If the node exists but the named element or its components
		// are missing, each component reads 0, so the result can be (0, 0, 0, 0).
		if(xmlNode == null) return quat;
			XmlNodeList xmlNodeList = xmlNode.NodeSubNodeList( parentNodeName ); ;
			return new Quaternion( xmlNodeList.NodeFloat("X"),
								   xmlNodeList.NodeFloat("Y"),
								   xmlNodeList.NodeFloat("Z"),
								   xmlNodeList.NodeFloat("W")
								  );
	}
	
	/// <summary>
	/// Stores local values, which Unity defines relative to the parent transform.
	/// </summary>
	public static string XmlWithTag( this Transform thisValue, string xmlTag ){
		return ( "<" + xmlTag + ">" ) +
			   ( thisValue.localPosition.XmlWithTag("Pos") ) +
				( thisValue.localRotation.XmlWithTag("Rot") ) +
				( thisValue.localScale.XmlWithTag("Sca") )	+
				( "</" + xmlTag + ">" );
	}
	public static string Xml( this Transform thisValue ){
		return ( thisValue.localPosition.XmlWithTag("Pos") ) +
				( thisValue.localRotation.XmlWithTag("Rot") ) +
				( thisValue.localScale.XmlWithTag("Sca") );
	}
	
	public static void FromXmlNode( this Transform thisTransform, XmlNode xmlNode ){
		// The transform is left unchanged when no Trans element exists at or below xmlNode.
		// Otherwise Pos, Rot and Sca are read from inside it, and a missing Sca sets a zero scale.
		xmlNode = xmlNode.FindNode("Trans");
		if(xmlNode == null) return;
		thisTransform.localPosition = xmlNode.NodeVector3("Pos");
        thisTransform.localRotation = xmlNode.NodeQuaternion("Rot");
        thisTransform.localScale = xmlNode.NodeVector3("Sca");
	}
	
	/// <summary>
	/// The collider element CO is written only when a collider exists.
	/// </summary>
	public static string XmlWithTag( this GameObject thisValue, string xmlTag ){
		return ( "<" + xmlTag + ">" ) +
			       ( thisValue.active.XmlWithTag("Ac") ) +
				   ( System.Security.SecurityElement.Escape( thisValue.name ).XmlWithTag("Na") )	+
				   ( thisValue.layer.XmlWithTag("La") ) +
				   ( thisValue.transform.XmlWithTag("Trans") ) +
				   ( thisValue.collider != null ? thisValue.collider.XmlWithTag("CO") : String.Empty  ) +
				( "</" + xmlTag + ">" );
	}
	public static string Xml( this GameObject thisValue ){
    	return ( thisValue.active.XmlWithTag("Ac") ) +
				   ( System.Security.SecurityElement.Escape( thisValue.name ).XmlWithTag("Na") )	+
				   ( thisValue.layer.XmlWithTag("La") ) +
				   ( thisValue.transform.XmlWithTag("Trans") ) +
				   ( thisValue.collider != null ? thisValue.collider.XmlWithTag("CO") : String.Empty  );
    }
	
	public static void FromXmlNode( this GameObject thisGameObject, XmlNode xmlNode ){
		// The reader looks for a GO element whatever tag was passed to XmlWithTag, so objects must
		// be written under GO to load. The parser has already unescaped the name in InnerText.
		xmlNode = xmlNode.FindNode("GO");
		if(xmlNode == null) return;
			thisGameObject.active = xmlNode.NodeBool("Ac");
			thisGameObject.name = xmlNode.NodeString("Na");
			thisGameObject.layer = xmlNode.NodeInt("La");
            // The GO node is passed on; the transform and collider readers search inside it for
            // Trans and CO.
            thisGameObject.transform.FromXmlNode( xmlNode );
			thisGameObject.ColliderFromXmlNode( xmlNode );
	}
	public static void ColliderFromXmlNode( this GameObject thisGameObject, XmlNode xmlNode ){
		XmlNode colliderNode = xmlNode.FindNode("CO");
		if(colliderNode == null) return;
			// Only Box, Sphere and Capsule, the Typ values the collider writers emit, add a
			// collider; any other value adds nothing. The fill below runs on whatever collider the
			// object reports, including one it already had.
			string colType = colliderNode.NodeString("Typ");
			if(colType == "Box") thisGameObject.AddComponent<BoxCollider>();
			if(colType == "Sphere") thisGameObject.AddComponent<SphereCollider>();
			if(colType == "Capsule") thisGameObject.AddComponent<CapsuleCollider>();
			if(thisGameObject.collider != null)
				thisGameObject.collider.FromXmlNode( xmlNode );
	}
	
	
	public static string XmlWithTag( this PhysicMaterial thisValue, string xmlTag ){
		// Collider writers use the tag PM, which is the element the material reader searches for.
		return "<" + xmlTag + ">" + thisValue.Xml() + "</" + xmlTag + ">";
	}
	public static string Xml( this PhysicMaterial thisValue ){
		// Combine modes are stored as their integer enum values and cast back on read.
		return System.Security.SecurityElement.Escape( thisValue.name ).XmlWithTag("N") +
			   ( ((int) thisValue.bounceCombine ).XmlWithTag("BC") ) +
			   thisValue.bounciness.XmlWithTag("B") +
				thisValue.dynamicFriction.XmlWithTag("DF1") +
				thisValue.dynamicFriction2.XmlWithTag("DF2") +
				(((int) thisValue.frictionCombine ).XmlWithTag("FC") ) +
				thisValue.frictionDirection.XmlWithTag("FD1") +
				thisValue.frictionDirection2.XmlWithTag("FD2") +
				thisValue.staticFriction.XmlWithTag("SF1") +
				thisValue.staticFriction2.XmlWithTag("SF2");
	}
	
	public static void FromXmlNode( this PhysicMaterial thisValue, XmlNode xmlNode ){
		// If no PM element is found, the material keeps its current values.
		xmlNode = xmlNode.FindNode("PM");
		if(xmlNode == null) return;
			thisValue.name = xmlNode.NodeString("N");
			thisValue.bounciness = xmlNode.NodeFloat("B");
			thisValue.dynamicFriction = xmlNode.NodeFloat("DF1");
			thisValue.dynamicFriction2 = xmlNode.NodeFloat("DF2");
			thisValue.frictionDirection = xmlNode.NodeVector3("FD1");
			thisValue.frictionDirection2 = xmlNode.NodeVector3("FD2");
			thisValue.staticFriction = xmlNode.NodeFloat("SF1");
			thisValue.staticFriction2 = xmlNode.NodeFloat("SF2");
			thisValue.bounceCombine = (PhysicMaterialCombine) xmlNode.NodeInt("BC");
			thisValue.frictionCombine = (PhysicMaterialCombine) xmlNode.NodeInt("FC");
	}
	
	
	public static void FromXmlNode( this Collider thisCollider, XmlNode xmlNode ){
		// Casting to the concrete type makes the compiler choose that type's overload, so these
		// calls don't come back to this method.
		if( thisCollider is SphereCollider ){
			((SphereCollider) thisCollider).FromXmlNode( xmlNode );
		}
		if( thisCollider is BoxCollider ){
			((BoxCollider) thisCollider).FromXmlNode( xmlNode );
		}
		if( thisCollider is CapsuleCollider ){
			((CapsuleCollider) thisCollider).FromXmlNode( xmlNode );
		}
		// A new PhysicMaterial is assigned every time, then filled from PM when that element
		// exists.
		thisCollider.material = new PhysicMaterial();
		thisCollider.material.FromXmlNode(xmlNode);
	}
	public static string XmlWithTag( this Collider thisValue, string xmlTag ){
		// Null, and collider types other than sphere, box or capsule, give an empty string, so
		// nothing is written for them.
		if(thisValue == null) return String.Empty;
		if( thisValue is SphereCollider ){
			return ( (SphereCollider) thisValue ).XmlWithTag( xmlTag );
		}
		if( thisValue is BoxCollider ){
			return ( (BoxCollider) thisValue ).XmlWithTag( xmlTag );
		}
		if( thisValue is CapsuleCollider ){
			return ( (CapsuleCollider) thisValue ).XmlWithTag( xmlTag );
		}
		return String.Empty;
	}
	
	public static string Xml( this Collider thisCollider ){
		if(thisCollider == null) return String.Empty;
		if( thisCollider is SphereCollider ){
			return ( (SphereCollider) thisCollider ).Xml( );
		}
		if( thisCollider is BoxCollider ){
			return ( (BoxCollider) thisCollider ).Xml( );
		}
		if( thisCollider is CapsuleCollider ){
			return ( (CapsuleCollider) thisCollider ).Xml( );
		}
		return String.Empty;
	}
	
	
	public static string XmlWithTag( this SphereCollider thisValue, string xmlTag ){
		return "<" + xmlTag + ">" + thisValue.Xml() + "</" + xmlTag + ">";
	}
	public static string Xml( this SphereCollider thisValue ){
		// The Typ literal must equal the string ColliderFromXmlNode compares against; the PM
		// element is left out when no material is set.
		return "<Typ>Sphere</Typ>" +
				thisValue.center.XmlWithTag("Center") +
				thisValue.radius.XmlWithTag("Rad") +
				( thisValue.material != null ?
					thisValue.material.XmlWithTag("PM")
				 : String.Empty )
				;
	}
	
	public static string XmlWithTag( this CapsuleCollider thisValue, string xmlTag ){
		return "<" + xmlTag + ">" + thisValue.Xml() + "</" + xmlTag + ">";
	}
	public static string Xml( this CapsuleCollider thisValue ){
		return "<Typ>Capsule</Typ>" +
				thisValue.center.XmlWithTag("Center") +
				thisValue.radius.XmlWithTag("Rad") +
				thisValue.height.XmlWithTag("Hei") +
				thisValue.direction.XmlWithTag("Dir") +
				( thisValue.material != null ?
					thisValue.material.XmlWithTag("PM")
				 : String.Empty );
	}
	
	public static string XmlWithTag( this BoxCollider thisValue, string xmlTag ){
		return "<" + xmlTag + ">" + thisValue.Xml() + "</" + xmlTag + ">";
	}
	
	public static string Xml( this BoxCollider thisValue ){
		return "<Typ>Box</Typ>" +
				thisValue.center.XmlWithTag("Center") +
				thisValue.size.XmlWithTag("Size") +
				( thisValue.material != null ?
					thisValue.material.XmlWithTag("PM")
				 : String.Empty )
				;
	}
	
	public static void FromXmlNode( this SphereCollider thisCollider, XmlNode xmlNode ){
		// Each collider reader first narrows to the CO element, so callers can pass the enclosing
		// GO node.
		xmlNode = xmlNode.FindNode("CO");
		if(xmlNode == null) return;
			thisCollider.center = xmlNode.NodeVector3("Center");
			thisCollider.radius = xmlNode.NodeFloat("Rad");
	}
	public static void FromXmlNode( this CapsuleCollider thisCollider, XmlNode xmlNode ){
		xmlNode = xmlNode.FindNode("CO");
		if(xmlNode == null) return;
			thisCollider.center = xmlNode.NodeVector3("Center");
			thisCollider.radius = xmlNode.NodeFloat("Rad");
			thisCollider.height = xmlNode.NodeFloat("Hei");
			thisCollider.direction = xmlNode.NodeInt("Dir");
	}
	public static void FromXmlNode( this BoxCollider thisCollider, XmlNode xmlNode ){
		xmlNode = xmlNode.FindNode("CO");
		if(xmlNode == null) return;
		
			thisCollider.size = xmlNode.NodeVector3("Size");
			thisCollider.center = xmlNode.NodeVector3("Center");
	}
	
	//
	// NODE EXTENSIONS
	//
	
	public static  XmlNode FindNode( this XmlNode xmlNode, string nodeName  )
	{
		// Search order is the node itself, then its direct children, then a depth-first descent
		// into each child that repeats this order. xmlNode must be non-null, and null is returned
		// when nothing matches.
		if(xmlNode.Name == nodeName)
		{
			return xmlNode;
		}
		foreach( XmlNode xnode in xmlNode.ChildNodes )
		{
			if(xnode.Name == nodeName) 
			{
				return xnode;
			}
		}
		// Descent starts only after every direct child is ruled out. With children A, which holds
		// an X, and X, the direct child X is returned.
		foreach( XmlNode xnode in xmlNode.ChildNodes )
		{
            XmlNode fnode = xnode.FindNode(nodeName);
            if (fnode != null)
			{
                return fnode;
			}
		}
		return null;
	}
	
	public static XmlNodeList NodeSubNodeList( this XmlNode xmlNode, string parentNodeName)
	{
		// Returns the children of the first element FindNode reaches with that name, or null,
		// which the XmlNodeList readers treat as empty.
		XmlNode xmlSubNode = xmlNode.FindNode( parentNodeName );
		
		if (xmlSubNode == null) {
			return null;
		}
		
		return xmlSubNode.ChildNodes;
	}
	
	
	public static  XmlNode FindNode( this XmlNodeList xmlNodeList, string nodeName ){
		XmlNode xnode = null;
		// A null list gives null. Otherwise each entry gets the full FindNode search, the first
		// hit in list order is returned, and xnode is still null when the loop finds nothing.
		if(xmlNodeList==null) return null;
		foreach( XmlNode node in xmlNodeList ){
			xnode = node.FindNode( nodeName );
			if(xnode != null) return xnode;
			
		}
		return xnode;
	}
	
}
