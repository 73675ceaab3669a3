namespace Renlavex.Entities
{
    /// <summary>
    /// An entity that takes up an OccupiedPosition, such as a seat or a spot on a surface.
    /// </summary>
    public interface IPlaceable<T> where T : Entity
    {
        OccupiedPosition<T> GetOccupiedPosition();
    }
}
