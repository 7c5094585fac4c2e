/*
 * Menu logic around a NetworkManager. It shows this host's first IPv4 address, copies a typed
 * address into the manager, and starts a client or host or stops both. After a start, Update plays
 * the "play" animation once the network becomes active.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ServerInput : MonoBehaviour
{
    NetworkManager NM;
    public Animator anim;
	public int TipeFunction;
    public InputField IF;
    public bool start;
    public Text IP_Address;

    private void Start()
	{
        NM = GetComponent<NetworkManager>();
        GetLocalIPAddress();
    }
	public void GetLocalIPAddress()
	{
		var host = Dns.GetHostEntry(Dns.GetHostName());
		foreach (var ip in host.AddressList)
		{
			if (ip.AddressFamily == AddressFamily.InterNetwork)
			{			
					// Only the first IPv4 match is shown, because later matches find the label
					// already filled.
					if (IP_Address.text == string.Empty)
					{
                    Debug.Log(string.Empty + ip);
                    IP_Address.text = "Ваш локальный IP Address : <color=lime>" + ip + " </color>";
					}
				
				
				
			}
		}
		
	}

    private void Update()
    {
		// start stays set until the manager reports activity, so the animation waits for the
		// connection to come up.
		if(start == true & NM.isNetworkActive == true)
		{
            anim.Play("play");
            start = false;
        }
    }

    public void SetIP()
	{
        NM.networkAddress = IF.text;
        NM.serverBindAddress = IF.text;
    }
    public void Play(int i)
	{
        start = true;
        if (i == 1) NM.StartClient();
        if (i == 2) NM.StartHost();
        // Value 3 stops both roles. Any value other than 1, 2 or 3 only sets start.
        if (i == 3)
            {
                NM.StopClient();
                NM.StopHost();
            }
    }

}
