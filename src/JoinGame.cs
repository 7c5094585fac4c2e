/*
 * Lists matchmaker rooms and joins one. RefreshRoomList destroys the shown items, starts the
 * matchmaker if needed and requests matches. OnMatchList then builds one item per match, handing
 * it JoinRoom as its callback. JoinRoom asks the network manager to join, and WaitForJoin counts
 * ten seconds on the status text before refreshing the list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using System.Collections.Generic;
using System.Collections;

public partial class JoinGame : MonoBehaviour {
    
    [SerializeField]
    private Text status;

    [SerializeField]
    private GameObject roomListItemPrefab;

    [SerializeField]
    private Transform roomListParent;

    public NetworkManager networkManager;

    /// <summary>
    /// Holds the spawned list items so ClearRoomList can destroy them before each refresh.
    /// </summary>
    private List<GameObject> roomList = new List<GameObject>();

    void Start () {
        networkManager = NetworkManager.singleton;
        if (networkManager.matchMaker == null)
        {
            networkManager.StartMatchMaker();
        }
        RefreshRoomList();
    }

    public void RefreshRoomList()
    {
        ClearRoomList();

        if(networkManager.matchMaker == null)
        {
            networkManager.StartMatchMaker();
        }
        // Asks for the first page of up to 20 matches with no name filter; results arrive later in
        // OnMatchList.
        networkManager.matchMaker.ListMatches(0, 20, "", true, 0, 0, OnMatchList);
        status.text = "Загрузка...";
    }

    public void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matchList)
    {
        status.text = "";

        // On failure or a null list the old items stay cleared and an error is shown.
        if(!success || matchList == null)
        {
            status.text = "Не удалось получить список";
            return;
        }

        foreach(MatchInfoSnapshot match in matchList)
        {
            GameObject _roomListItemGO = Instantiate(roomListItemPrefab, roomListParent);
            RoomListItem _roomListItem = _roomListItemGO.GetComponent<RoomListItem>();
            // Items without RoomListItem are still added to roomList, so they are destroyed on the
            // next refresh.
            if (_roomListItem != null)
            {
                _roomListItem.Setup(match, JoinRoom);
            }

            // ADDING ELEMENTS TO THE LIST
            roomList.Add(_roomListItemGO);
        }

        if(roomList.Count == 0)
        {
            status.text = "Сейчас нет комнат";
        }
    }

    public void JoinRoom(MatchInfoSnapshot _match)
    {
        networkManager.matchMaker.JoinMatch(_match.networkId, "", "", "", 0, 0, networkManager.OnMatchJoined);
        StartCoroutine(WaitForJoin());
    }

    private void ClearRoomList()
    {
        for (int i = 0; i < roomList.Count; i++)
        {
            Destroy(roomList[i]);
        }

        roomList.Clear();
    }

    /// <summary>
    /// Refreshes after ten one-second ticks whether or not the join worked; each JoinRoom call
    /// starts its own countdown.
    /// </summary>
    IEnumerator WaitForJoin()
    {
        int countdown = 10;
        while(countdown > 0) {
            status.text = "(" + countdown + ")";

            yield return new WaitForSeconds(1);

            countdown--;
    }

        RefreshRoomList();
    }

}
