// Replacement (not the original library) for the iTween tweens that SliderPanel uses: MoveTo eases
// an object to a position over a time, frame by frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutQuad,
        easeInOutQuad
    }

    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;
    EaseType easeType;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>
    /// Reads "position", "time" (seconds) and "easetype"; a new move replaces the one running.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween running = target.GetComponent<iTween>();
        if (running != null)
        {
            Destroy(running);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = (Vector3)args["position"];
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutQuad;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : Mathf.Clamp(elapsed / time, 0f, 1f);
        transform.position = from + (to - from) * Ease(t);
        if (t >= 1)
        {
            Destroy(this);
        }
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.easeOutQuad:
                return t * (2 - t);
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
            default:
                return t;
        }
    }
}
