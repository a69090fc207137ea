/*
 * Identifiers for four optional app features.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public enum FeatureType
    {
        SHOP_TOOLTIP,
        SPECIAL_OFFERS,
        INSTANT_CONCEDE,
        GUEST_CONVERT_PROPOSAL
    }
}
