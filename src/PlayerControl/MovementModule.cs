namespace PlayerControl
{
    /// <summary>
    /// The rig's movement module, which ControlModule keeps for the other modules; nothing reads it
    /// yet.
    /// </summary>
    public class MovementModule : PlayerModule
    {
    }
}
