using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 手指点击效果
/// </summary>
public class HandClickEffects : MonoBehaviour {
	private Image image;
	// Use this for initialization
	void Start () {
		image = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		// Loops the effect: once scale passes 1.8 it snaps back to 1 and the image becomes opaque
		// again.
		if(transform.localScale.x > 1.8f)
		{
			transform.localScale = new Vector3(1f,1f,1f);
			image.CrossFadeAlpha(1,0f,true);
		}
		image.CrossFadeAlpha(0,0.25f,true);
		Vector3 scale = transform.localScale;
		// Grows 0.5% per frame, so it takes about 118 frames to go from 1 to 1.8.
		transform.localScale = new Vector3(scale.x * 1.005f,scale.y * 1.005f,scale.z);
	}
}
