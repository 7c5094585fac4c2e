/*
 * Shows chat messages. AddSMS stores text in a networked field, and Update creates a message under
 * the chat panel whenever that text differs from the last one shown, then scrolls while the
 * scrollbar sits at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class CHAT : NetworkBehaviour
{
    [SyncVar]
    public string GetText;
    public string LastTXT;
    public int KolVo;
    public GameObject SMS;
    public Transform chat;
    public Scrollbar SB;
    public bool GoLast;

    void Start()
    {
        LastTXT = GetText;
    }

    void Update()
    {
        // Only a change is detected, so the same text sent twice in a row shows one message.
        if(LastTXT != GetText)
        {
            CreateSMS();
        }
        if(GoLast)
        {
            chat.transform.Translate(new Vector3(0, 100, 0));
            if(SB.value == 0)
            {
                GoLast = false;
            }
        }
    }

    public void AddSMS(string txt)
    {
        GetText = txt;
    }

    public void CreateSMS()
    {
        GameObject NewData = Instantiate(SMS);
        NewData.transform.SetParent(chat);
        NewData.transform.GetChild(0).GetComponent<Text>().text = GetText;
        LastTXT = GetText;
        if (SB.value == 0)
        {
            GoLast = true;
        }
    }
}
