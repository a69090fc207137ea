using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Table
{
	// sender's user id, message id
	public class DisplayChatMessage : Signal<int, string> { }
}
