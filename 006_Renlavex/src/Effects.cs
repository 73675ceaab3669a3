namespace Assets.Scripts.Entities
{
    /// <summary>
    /// Effect prefabs, by name; CreateEffect lower-cases the names it is given.
    /// </summary>
    public enum Effects
    {
        diamond,
        campfire
    }
}
