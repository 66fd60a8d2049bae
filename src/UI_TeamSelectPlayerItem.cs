using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player slot of a team card.
/// </summary>
public class UI_TeamSelectPlayerItem : MonoBehaviour
{
    public Text textName;

    public void SetPlayer(PlayerInfo playerInfo)
    {
        textName.text = playerInfo.name;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
