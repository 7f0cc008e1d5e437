// Stand-in for the 2D Toolkit (tk2d): its sprite, text mesh, camera and scroll area only hold their values; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);

	public void Commit() {
	}
}

// The camera that maps the screen is the Camera on the same object.
public class tk2dCamera : MonoBehaviour {
	public Camera ScreenCamera { get { return GetComponent<Camera>(); } }
}

public class tk2dUIScrollableArea : MonoBehaviour {
	public GameObject contentContainer;
	public float ContentLength;
}
