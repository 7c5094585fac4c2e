using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Starts the matchmaker for hosting and creates the room with its name and size.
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

    public void CreateRoom()
    {
        networkManager.matchMaker.CreateMatch(roomName, roomSize, true, "", "", "", 0, 0, networkManager.OnMatchCreate);
    }

	public void Disconnect()  
        {
        networkManager.StopClient();
    }
}
