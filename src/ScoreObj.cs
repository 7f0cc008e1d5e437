using UnityEngine;

/// <summary>
/// Plain class driven from outside: prepare must be called once per frame and the owner should drop
/// the object once isDestroy is true.
/// </summary>
public class ScoreObj {

	GameObject scoreObj;
	int sNum;
	tk2dTextMesh sNumLabel;
	int aniFrame = 40;
	float scale = 0.1f;
	public bool isDestroy = false;

	// Use this for initialization
	public void setScoreObj (int num, Vector3 pos) {
		sNum = num;
		// A value of 30 shows the bonus label fading in and out at a fixed position; other values
		// load prefab S_<num> and pop it in scale.
		if(num == 30) {
			string scoreFilename = "BonusAppearLabel";
			GameObject prefab = (GameObject)Resources.Load("Prefab/AddScore/" + scoreFilename);
			scoreObj = (GameObject)Object.Instantiate(prefab, new Vector3(0, 4.902298f, -9), prefab.transform.rotation);
			scoreObj.transform.localScale = new Vector3(1, 1, 1);
			sNumLabel = scoreObj.GetComponent<tk2dTextMesh>();
			sNumLabel.color = new Color (1,1,1,0);
			// Leaves the alpha at 0 to start the fade; scale is not used on this path.
			scale = 0.0f;
		} else {
			string scoreFilename = "S_" + num;
			GameObject prefab = (GameObject)Resources.Load("Prefab/AddScore/" + scoreFilename);
			scoreObj = (GameObject)Object.Instantiate(prefab, pos, prefab.transform.rotation);
			scoreObj.transform.localScale = new Vector3(0, 0, 0);
		}
	}

	// Update is called once per frame
	public void prepare () {
		aniFrame--;
		if(sNum == 30) {
			// With aniFrame starting at 40, frames 39 to 20 grow (alpha or scale +0.05 or +0.1 per
			// frame) and later frames shrink, so the peak is reached at about frame 20.
			if(aniFrame > 19) {
				sNumLabel.color = new Color (1,1,1,sNumLabel.color.a + 0.05f);
			} else {
				sNumLabel.color = new Color (1,1,1,sNumLabel.color.a - 0.05f);
			}
			scoreObj.transform.position = new Vector3(scoreObj.transform.position.x, scoreObj.transform.position.y + 0.01f, -9);
		} else {
			if(aniFrame > 19) {
				scale += 0.1f;
			} else {
				scale -= 0.1f;
			}
			scoreObj.transform.localScale = new Vector3(scale, scale, scale);
		}

		// The object is destroyed once aniFrame drops below 0, after 41 prepare calls.
		if(aniFrame < 0) {
			removeObject();
			isDestroy = true;
		}
	}

	public void removeObject() {
		Object.Destroy(scoreObj);
	}
}
