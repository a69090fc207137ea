/*
 * Requests a rematch by sending an empty JSON object under the name "rematch" through the injected
 * message handler.
 */
namespace Assets.Scripts.Billiards.App.Services.RematchService
{
    public class RematchService : IRematchService
    {
        [Inject]
        public IMessageHandler MessageHandler { get; set; }

        public void Rematch()
        {
            MessageHandler.SendMessage("rematch", new JSONObject().Print());
        }
    }
}
