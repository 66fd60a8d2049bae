namespace PlayerControl
{
    /// <summary>
    /// The rig's aim module, which ControlModule keeps for the other modules; nothing reads it yet.
    /// </summary>
    public class AimModule : PlayerModule
    {
    }
}
