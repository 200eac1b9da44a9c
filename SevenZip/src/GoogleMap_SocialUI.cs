using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Social panel of the map scene: sends the device's position and lists the players the server
/// finds near it.
/// </summary>
public class GoogleMap_SocialUI : MonoBehaviour
{
    public static GoogleMap_SocialUI instance;

    public GameObject Root;
    public GameObject Prefab_PlayerUI;
    public UIGrid PeopleGrid;

    private Dictionary<string, GameObject> shown = new Dictionary<string, GameObject>();

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        GameFriends.Instance.clientGPSSearchPeoplesCallBack -= ShowPeople;
        instance = null;
        Root = null;
    }

    public void OpenUI()
    {
        Root.SetActive(true);
        GameFriends.Instance.clientGPSSearchPeoplesCallBack += ShowPeople;
        ShowPeople();

        // Without a running location service there is no position to send.
        Input.location.Start();
        if (Input.location.status == LocationServiceStatus.Running)
        {
            double lat = Input.location.lastData.latitude;
            double lon = Input.location.lastData.longitude;
            GameFriends.Instance.SetGPS(lat, lon);
            GameFriends.Instance.GPSSearchPeople(lat, lon);
        }
    }

    public void CloseUI()
    {
        GameFriends.Instance.clientGPSSearchPeoplesCallBack -= ShowPeople;
        Input.location.Stop();
        Root.SetActive(false);
    }

    /// <summary>
    /// Adds a row for each found player not listed yet.
    /// </summary>
    void ShowPeople()
    {
        foreach (KeyValuePair<string, GameFriendCtrl> people in GameFriends.Instance.PeoplesDic)
        {
            if (shown.ContainsKey(people.Key))
                continue;
            GameObject ob = Instantiate(Prefab_PlayerUI) as GameObject;
            ob.transform.parent = PeopleGrid.transform;
            ob.transform.localPosition = Vector3.zero;
            ob.transform.localScale = Vector3.one;
            ob.SetActive(true);
            ob.GetComponentInChildren<UILabel>().text = people.Value.name;
            shown.Add(people.Key, ob);
        }
        PeopleGrid.Reposition();
    }
}
