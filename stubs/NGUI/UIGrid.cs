// Stand-in for the NGUI plug-in: the grid that lays out the active children of its transform in
// cells, in the order of the children. Horizontal fills rows left to right, each row below the
// last; Vertical fills columns top to bottom, each column right of the last. maxPerLine 0 means
// one line.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>Set it to lay the children out on the grid's next Update.</summary>
	public bool repositionNow = false;

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		int x = 0;
		int y = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			float depth = child.localPosition.z;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x == maxPerLine)
			{
				x = 0;
				++y;
			}
		}
	}
}
