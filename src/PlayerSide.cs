/// <summary>
/// The two teams: counter-terrorists and terrorists.
/// </summary>
[System.Serializable]
public enum PlayerSide
{
    CT,
    TR
}
