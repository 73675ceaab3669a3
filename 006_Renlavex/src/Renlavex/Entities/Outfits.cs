namespace Renlavex.Entities
{
    /// <summary>
    /// Customization maps each outfit to the keyword of its "Outfit" children.
    /// </summary>
    public enum Outfits
    {
        Naked,
        Beggar,
        Peasant,
        HeavyArmour,
        LightArmour,
        Noble,
        Merchant,
        Priest,
        Queen,
        Bandit,
        King,
        Warlock,
        Witch
    }
}
