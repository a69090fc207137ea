/*
 * Contract for a login service: which provider it uses, plus login and logout.
 */
namespace Assets.Scripts.Billiards.App.Services.LoginService
{
    public interface ILoginService
    {
        LoginProviders LoginProvider { get; }
        void Login();
        void Logout();
    }
}
