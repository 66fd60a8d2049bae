using UnityEngine;
using UnityEngine.UI;

public class UI_FriendsWaitItem : MonoBehaviour {

    public Text textName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Showing and naming are one step, so an item is never visible with a stale name.
    /// </summary>
    public void SetPlayerName(string pName)
    {
        gameObject.SetActive(true);
        textName.text = pName;
    }

    public void Hide()
    {
        textName.text = string.Empty;
        gameObject.SetActive(false);
    }
}
