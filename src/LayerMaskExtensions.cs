using UnityEngine;

public static class LayerMaskExtensions {
	/// <summary>
	/// True when the mask holds the layer; for example a mask of 5 (layers 0 and 2) holds layer 2
	/// and not layer 1.
	/// </summary>
	public static bool HasLayer(this LayerMask source, int layer) {
		return ( source.value & ( 1 << layer ) ) != 0;
	}
}
