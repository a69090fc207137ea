/*
 * Login providers a login service can report through its LoginProvider property.
 */
namespace Assets.Scripts.Billiards.App.Services.LoginService
{
    public enum LoginProviders
    {
        GUEST,
        FACEBOOK,
        GOOGLE,
        FAKE
    }
}
