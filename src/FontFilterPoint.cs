using UnityEngine;

/// <summary>
/// Boilerplate code required to make blocky pixel fonts look good.
/// Attach to any gameObject that uses a font you wish to make look good.
/// </summary>
class FontFilterPoint : MonoBehaviour {
	/// <summary>
	/// Point filtering keeps pixel fonts sharp instead of blurred.
	/// </summary>
	void Start() {
		// Get the text element required for displaying the font
		TextMesh text = GetComponent<TextMesh>();
		
		// Make sure it's valid
		if ( text == null ) {
			Debug.LogWarning( "FontFilterPoint attached to object with no TextMesh. Doing nothing." );
			return;
		}
		
		// Fix up the filtering
		text.font.material.mainTexture.filterMode = FilterMode.Point;
	}
}
