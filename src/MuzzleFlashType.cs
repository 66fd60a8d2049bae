/// <summary>
/// The kinds of muzzle flash; no code names one yet.
/// </summary>
public enum MuzzleFlashType
{
}
