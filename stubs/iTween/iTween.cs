// Stand-in for the iTween plug-in: a tween is a component on its target that runs each frame,
// then removes itself and sends its oncomplete message.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	float time;
	float elapsed;
	bool tint;
	Vector3 fromScale;
	Vector3 toScale;
	Color fromColor;
	Color toColor;
	string oncomplete;
	GameObject oncompletetarget;

	public static void ScaleTo (GameObject target, Hashtable args) {
		iTween t = target.AddComponent<iTween> ();
		t.time = (float)args["time"];
		t.fromScale = target.transform.localScale;
		t.toScale = (Vector3)args["scale"];
		t.oncomplete = (string)args["oncomplete"];
		t.oncompletetarget = (GameObject)args["oncompletetarget"] ?? target;
	}

	// Shows the colour at once and brings the renderer's own colour back over the time
	public static void ColorFrom (GameObject target, Color color, float time) {
		iTween t = target.AddComponent<iTween> ();
		t.time = time;
		t.tint = true;
		t.fromColor = color;
		Material material = target.GetComponent<Renderer> ().material;
		t.toColor = material.color;
		material.color = color;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float k = Mathf.Lerp (0, 1, elapsed / time);
		if (tint) {
			renderer.material.color = new Color (
				Mathf.Lerp (fromColor.r, toColor.r, k),
				Mathf.Lerp (fromColor.g, toColor.g, k),
				Mathf.Lerp (fromColor.b, toColor.b, k),
				Mathf.Lerp (fromColor.a, toColor.a, k));
		} else {
			transform.localScale = fromScale + (toScale - fromScale) * k;
		}
		if (k >= 1) {
			Destroy (this);
			if (oncomplete != null)
				oncompletetarget.SendMessage (oncomplete, null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
