using UnityEngine;

/// <summary>
/// 关卡管理器 保存当前关卡信息
/// </summary>
public class LevelManager : MonoBehaviour {

	public static int currentLevel = 0;	//记录当前关卡

	public static int currentMaxLevel = 1;	//记录当前最大关卡数

	//定义24个关卡的状态
	public static LevelState[] levelStates = new LevelState[24];


    /// <summary>
    /// 初始化每个关卡的状态变化
    /// </summary>
    /// <param name="currentLevel">Current level.</param>
    void InitLevelState(int currentLevel)
    {
		for (int i = 0; i < levelStates.Length; i++) 
        {
			levelStates[i] = LevelState.Lock;
		}

		// currentLevel must be from 1 to 24; a value of 0 or above 24 puts index currentLevel-1
		// out of range.
		for (int i = 0; i < currentLevel-1; i++) 
        {
			levelStates[i] = LevelState.Pass;
		}
		levelStates[currentLevel-1] = LevelState.Open;
	}

	// Use this for initialization
	void Start () {

		if (PlayerPrefs.HasKey("currentMaxLevel")) 
        {
			currentMaxLevel = PlayerPrefs.GetInt ("currentMaxLevel");
		}
		// With no saved key, currentMaxLevel is 1, so only the first level is open.
		InitLevelState(currentMaxLevel);
	}
}
