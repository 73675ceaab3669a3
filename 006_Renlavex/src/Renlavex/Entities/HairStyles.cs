namespace Renlavex.Entities
{
    /// <summary>
    /// Each style is shown by the character's "Hair" children whose names contain it; Bald has
    /// none.
    /// </summary>
    public enum HairStyles
    {
        Bald,
        Parted,
        Short,
        Shoulder,
        Spiky
    }
}
