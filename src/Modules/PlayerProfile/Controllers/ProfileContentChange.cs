/*
 * Signal without payload for a change of the profile content.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
  public class ProfileContentChange : Signal { }
}
