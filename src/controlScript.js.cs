/*
 * Shows the given end-of-level panel and pauses play by setting the time scale to 0; fireDone and
 * fireFailed pick which panel.
 */
using System;
using UnityEngine;

[Serializable]
public class controlScript : MonoBehaviour
{
    public GameObject donePanel;
    public GameObject failedPanel;

    public virtual void fireDone() => showPanel(donePanel);

    public virtual void fireFailed() => showPanel(failedPanel);

    public virtual void showPanel(GameObject panel)
    {
        panel.SetActive(true);
        Time.timeScale = 0;
    }
}
