/// <summary>
/// What a bullet hits, for its impact's decal, particles and sound.
/// </summary>
public enum MaterialTypes
{
    NONE,
    WOOD,
    METAL,
    CONCRETE
}
