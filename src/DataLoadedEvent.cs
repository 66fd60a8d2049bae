/// <summary>
/// Read-only event carrying one UserData object; GameConfigService and ProfileManager take their
/// loaded data from it.
/// </summary>
public class DataLoadedEvent {
    private UserData userData; 
    public DataLoadedEvent(UserData userData)
    {
        this.userData = userData;
    }

    public UserData UserData
    {
        get
        {
            return userData;
        }
    }
}
