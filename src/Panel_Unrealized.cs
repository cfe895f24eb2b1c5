/*
 * Panel with a single OK action that pops it from the UI stack; exiting destroys its object.
 */
using UnityEngine;

public class Panel_Unrealized : BasePanel
{
    public override void OnEnter()
    {
       
    }

    public override void OnExit()
    {       
        Destroy(gameObject);
    }

    public void OnClickOK()
    {
        UIManager.Instance.PopPanel();        
    }
}
