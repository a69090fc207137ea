/*
 * Holds one observable flag for whether the internet can be reached; the flag starts as true.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Lobby.Models
{
    public class ConnectToInternetModel
    {
        public ConnectToInternetModel()
        {
            CanConnectToInternet = new NotifiableValue<bool>(true);
        }

        public NotifiableValue<bool> CanConnectToInternet { get; private set; }
    }
}
