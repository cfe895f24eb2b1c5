using UnityEngine;

/// <summary>
/// 指点动画控制物体上下移动
/// </summary>
public class PointAnimation : MonoBehaviour {
				
	/// <summary>
	/// Taken in Start; the bob runs from this Y up to 10 units above it.
	/// </summary>
	float thisTransformPositionY;
	bool isUp=true;
	bool isDown;
	public float delayTime = 0;	//是否延时用动画，时间越大越是后面动画
	private bool isPlay=false;	//是否开启动画开关

	float timer;	//计时器
	float moveSpeed = 1;	//移动速度


	// Use this for initialization
	void Start () 
	{
		thisTransformPositionY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//初始化是否开启动画开关
		InitAnimation();

		if(isPlay == false)
        {
            return;
        }
		
		ChangeAnimationState();

		MoveAnimation();
	}

	/// <summary>
	/// 切换动画状态
	/// </summary>
	private void ChangeAnimationState(){
		//移动到上限
		if(this.transform.position.y > thisTransformPositionY+10)
		{
			isUp = false;
			isDown = true;
		}
		//移动到下限
		if(this.transform.position.y <= thisTransformPositionY)
		{
			isDown = false;
			// The shared timer holds at the bottom for about 1 second before rising again; it is
			// the same field the start delay uses.
			Timer(1,delegate(){isUp = true;});	//延时一点不然变化失常，太快
		}
	}

	/// <summary>
	/// 上下移动动画
	/// </summary>
	private void MoveAnimation(){
		if(this.isUp)
		{
			// Moves a fixed amount each frame, not per second, so the speed follows the frame
			// rate.
			this.transform.Translate(0,moveSpeed,0);
		}
		if(this.isDown)
		{
			this.transform.Translate(0,-moveSpeed,0);
		}
	}

	/// <summary>
	/// 初始化动画状态
	/// </summary>
	private void InitAnimation()
    {
		if(isPlay)
        {
            return;
        }

		// Until the delay passes, Update returns early; a larger delayTime starts the bob later.
		Timer(delayTime,delegate(){isPlay = true;});
	}

	/// <summary>
	/// 计时器
	/// </summary>
	/// <param name="delay">Delay.</param>
	/// <param name="fun">Fun.</param>
	private void Timer(float delay,TimeHelper.FunHandle fun)
	{
		// The callback fires one frame after the delay is reached, then the count restarts from 0.
		if(timer < delay) 
        {
            timer += Time.deltaTime;
        }
        else if (timer >= delay) 
        {
            if (fun != null) 
            {
                fun();
            }
            timer = 0;
        }
	}
}
