using UnityEngine;

/// <summary>
/// 第一次通关动画
/// </summary>
public class PassLevelAnimation : MonoBehaviour {

	public int LevelIndex;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// LevelIndex indexes the static array directly, so it is zero-based and must be under 24.
		if (gameObject.activeInHierarchy && LevelManager.levelStates[LevelIndex] == LevelState.FirstPass) 
        {
            PlayAnimation();
		}
	}

    private void PlayAnimation()
    {
        if (transform.localScale.x <= 1)
        {
            return;
        }

        Vector3 scale = transform.localScale;
        // Shrinks by 10% per frame until the scale is at or below 1; the result can end slightly
        // under 1, for example 1.05 becomes 0.945.
        transform.localScale = new Vector3(scale.x * 0.9f, scale.y * 0.9f, scale.z);
    }
}
