/*
 * Acts as a networked lobby gate. It waits until at least two Health objects exist, then hides
 * tablo and counts TIMER down on screen. LAATAnim starts once the timer has run out and
 * ClonesIsReady equals 5.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
public class MatchMaker : NetworkBehaviour {
    [SyncVar]
    public float TIMER = 2;
    public Health[] players;
    public GameObject tablo;
    public bool PlayTimer;
    public Text TimerTXT;
    public int ClonesIsReady;
    public Animator LAATAnim;
    public void Update()
    {

        if (!PlayTimer)
        {
            // The count is written before the search below runs, so it shows the previous frame's
            // result.
            TimerTXT.text = string.Format(players.Length + " /2");
            players = FindObjectsOfType<Health>();
            if (players.Length >= 2)
            {
                tablo.SetActive(false);
                PlayTimer = true;
            }
        }
        else if (TIMER > 0)
        {
            TIMER = TIMER - Time.deltaTime;
            // The time is shown rounded up, so 1.3 seconds left reads as 2.
            TimerTXT.text = string.Format("" + Mathf.Ceil(TIMER));
            SetTimer();
        }

        if (ClonesIsReady == 5 && TIMER <= 0) {
            LAATAnim.enabled = true;
            TimerTXT.enabled = false;
        }
    }
    [Server]
    public void SetTimer() {
        CmdPlayTime(TIMER);
    }
    [Command]
    public void CmdPlayTime(float T) {
        TIMER = T;
    }
}
