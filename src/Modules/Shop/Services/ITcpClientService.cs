/*
 * A TCP contract: connect by host and port, send strings that return a string, then close.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.Services
{
    public interface ITcpClientService
    {
        void Connect(string host, int port);

        string SendMessage(string message);

        void CloseConnection();
    }
}
