/*
 * Provides frame-driven delays for switching images, audio, video and active objects, all sharing
 * one static timer. Each delayed method is meant to be called once per frame. While the timer is
 * below the delay, it adds Time.deltaTime. The first call that finds the timer at or past the
 * delay performs the switch, runs any callback and resets the timer to 0. Because the timer is
 * static, callers running at the same time add to and reset the same count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class TimeHelper {

	public static float timer = 0;	//计时器

	/// <summary>
	/// Must be assigned before PlayAudio runs; it is the only source PlayAudio changes.
	/// </summary>
	public static AudioSource audioSource;


    /// <summary>
    /// 切换音实
    /// </summary>
    /// <param name="audio_1">First clip.</param>
    /// <param name="audio1_time">First clip time.</param>
    /// <param name="audio_2">Second clip.</param>
    public static void PlayAudio(AudioClip audio_1,float audio1_time,AudioClip audio_2)
    {
        // Selects audio_1 until the timer passes audio1_time, then audio_2. This method never
        // resets the timer, so it stays on audio_2 until another method resets it.
        if(timer < audio1_time)
        {
            timer += Time.deltaTime;
            audioSource.clip = audio_1;
        }
        else if(timer >= audio1_time)
        {
            audioSource.clip = audio_2;
        }
    }

    /// <summary>
    /// 图片切换(K帧换图)
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="nextImage">Next image.</param>
    public static void ChangeNextImage(Image target,Sprite nextImage,float delay)
    {
	    // The switch happens one call after the delay is crossed: with a delay of 1 at 60 fps, the
	    // sprite changes on roughly the 61st call.
	    if(timer < delay) 
        {
            timer += Time.deltaTime;
        }
        else if(timer >= delay) 
        {
            target.sprite = nextImage;
		    timer = 0;
        }
	}

    public delegate void FunHandle();

    /// <summary>
    /// 图片切换(K帧换图)
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="nextImage">Next image.</param>
    public static void ChangeNextImage(Image target, Sprite nextImage, float delay,FunHandle fun)
    {
        if(timer < delay)
        {
            timer += Time.deltaTime;
        }
        else if(timer >= delay)
        {
            target.sprite = nextImage;
            // Here fun is called without a null check, so a callback is required.
            fun();
            timer = 0;
        }
    }
    
    /// <summary>
    /// 图片切换(过渡换图)
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="nextImage">Next image.</param>
    /// <param name="isTransition">If set to <c>true</c> is transition.</param>
    /// <param name="transitionSpeed">Transition speed.</param>
    public static void ChangeNextImage(Image target,Sprite nextImage,bool isTransition,float transitionSpeed)
    {
		//判断图片是否相等
		if(target.sprite != nextImage)
        {
            // Setting a new sprite starts the fade. Alpha is timer / transitionSpeed clamped to
            // 0..1, so with transitionSpeed 2 and 0.5 s elapsed it is 0.25.
            target.sprite = nextImage;	//更换图片
        }
        else if(target.color.a >= 1)
        {
            // The fade is over: alpha stays at 1 and the shared timer is left at 0.
            return;
        }
        timer += Time.deltaTime;	//计时器
		//修改透明度
		target.color = new Color(target.color.r, target.color.g, target.color.b, Mathf.Clamp(timer / transitionSpeed, 0, 1));
        // Once the full transition time has passed, alpha is 1 and the timer is reset, so later
        // calls with the same sprite return early.
        if(timer >= transitionSpeed)
        {
            timer = 0;
        }

        Debug.Log(target.color.a);
	}

    /// <summary>
    /// Changes the next movie.
    /// </summary>
    public static void ChangeNextMovie(GameObject moviePlane,VideoClip videoClip,GameObject canvas,float delay)
    {
        if(timer < delay)
        {
            timer += Time.deltaTime;
        }
        else if(timer >= delay)
        {
           // The movie plane is shown and the canvas hidden before the clip is assigned to the
           // plane's VideoPlayer.
           ChangeActive(moviePlane,canvas);
           
           VideoPlayer player = moviePlane.GetComponent<VideoPlayer>();//电影播放器
           player.clip = videoClip;

           timer = 0;
        }
    }


    public static void ChangeNextMovie(GameObject moviePlane, VideoClip videoClip, GameObject canvas, float delay,FunHandle fun)
    {
        if(timer < delay)
        {
            timer += Time.deltaTime;
        }
        else if(timer >= delay)
        {

            ChangeActive(moviePlane, canvas);

            VideoPlayer player = moviePlane.GetComponent<VideoPlayer>();//电影播放器
            player.clip = videoClip;
            fun();
            timer = 0;
        }
    }

    public static void ChangeNextMovie(GameObject moviePlane, VideoClip videoClip,AudioClip audioClip, GameObject canvas, float delay, FunHandle fun)
    {
        if(timer < delay)
        {
            timer += Time.deltaTime;
        }
        else if(timer >= delay)
        {

            ChangeActive(moviePlane, canvas);

            VideoPlayer player = moviePlane.GetComponent<VideoPlayer>();//电影播放器
            player.clip = videoClip;
            // This overload also sets the clip on an AudioSource found on the VideoPlayer's
            // object.
            player.GetComponent<AudioSource>().clip = audioClip;
            fun();
            timer = 0;
        }
    }


	/// <summary>
	/// 显示开----
	/// </summary>
	/// <param name="on">On.</param>
    public static void ChangeActive(GameObject on,GameObject off){
        // Hides off before showing on; the delayed overloads below call this once their delay has
        // passed.
        off.gameObject.SetActive(false);
        on.gameObject.SetActive(true);
	}    
    public static void ChangeActive(GameObject on, GameObject off,float delay)
    {
	    if(timer < delay) 
        {
            timer += Time.deltaTime;
        }
        else if(timer >= delay) 
        {
            ChangeActive(on,off);
            timer = 0;
        }
	}
    public static void ChangeActive(GameObject on, GameObject off, float delay,FunHandle fun)
    {
        if(timer < delay)
        {
            timer += Time.deltaTime;
        }
        else if (timer >= delay) 
        {
            ChangeActive(on,off);
            fun();
            timer = 0;
        }
    }

    /// <summary>
    /// 计时器
    /// </summary>
    /// <param name="delay">Delay.</param>
    /// <param name="fun">Fun.</param>
    public static void Timer(float delay, FunHandle fun)
    {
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
