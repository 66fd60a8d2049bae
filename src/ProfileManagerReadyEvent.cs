/// <summary>
/// Empty marker that ProfileManager publishes after storing loaded player data.
/// </summary>
public class ProfileManagerReadyEvent {

}
