using UnityEngine;

/// <summary>
/// Empty component; Start, Awake and Update do nothing.
/// </summary>
public class InitScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	void Awake() {
	}

	// Update is called once per frame
	void Update () {
	}
}
