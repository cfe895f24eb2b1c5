/*
 * Base UI panel component with empty virtual enter, pause, resume and exit hooks for subclasses.
 */
using UnityEngine;

public class BasePanel : MonoBehaviour
{

    public virtual void OnEnter()
    {

    }

    public virtual void OnPause()
    {

    }

    public virtual void OnResume()
    {

    }

    public virtual void OnExit()
    {
    }
}
