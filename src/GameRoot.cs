/*
 * Startup component: it pushes the home and level-select panels, then pops the latter. It records
 * from the first microphone, if one exists, in a looping 999-second clip at 500 Hz. Each frame it
 * passes the movie player and canvas to TimeHelper, whose 3-second callback destroys this
 * component, and destroying it ends the recording.
 */
using UnityEngine;

public class GameRoot : MonoBehaviour
{
    public GameObject canvas;
    public GameObject moviePlayer;

    public GameRoot()
    { 

    }

    private AudioClip micRecord;
    private string device;

	void Start () {
        UIManager.Instance.PushPanel(UIPanelType.Panel_HomePage);
        UIManager.Instance.PushPanel(UIPanelType.Panel_SelectLevel);
        UIManager.Instance.PopPanel();
        if (Microphone.devices.Length > 0)
        {
            device = Microphone.devices[0];
            micRecord = Microphone.Start(device, true, 999, 500);
        }
    }

    private void Update()
    {
        TimeHelper.ChangeActive(moviePlayer, canvas);
        TimeHelper.ChangeActive(canvas, moviePlayer, 3f, delegate {
            Destroy(this);
        });
    }

    private void OnDestroy()
    {
        Microphone.End(device);
    }
}
