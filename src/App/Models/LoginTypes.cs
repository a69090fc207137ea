/*
 * The login methods the app distinguishes, with NONE as value 0.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public enum LoginTypes
    {
        NONE,
        GUEST,
        FACEBOOK,
        GOOGLE,
        FAKE
    }
}
