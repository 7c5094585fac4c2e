using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Starts the matchmaker for hosting and keeps the room name and size.
/// </summary>
public class HostGame : MonoBehaviour{

    private NetworkManager networkManager;

    [SerializeField]
    private uint roomSize = 20;

    private string roomName = "Без имени";

    void Start()
    {
        networkManager = NetworkManager.singleton;
        // The matchmaker is started only once and reused if it already exists.
        if (networkManager.matchMaker == null)
        {
            networkManager.StartMatchMaker();
        }
    }

    public void SetRoomName(string _name)
    {
        roomName = _name;
    }

	public void Disconnect()  
        {
        networkManager.StopClient();
    }
}
