/*
 * Subscribes a listener that plays the "click" sound each time the button-click signal is
 * dispatched.
 */
namespace Assets.Scripts.Billiards.App.Commands
{
    using Assets.Scripts.Billiards.App.Signals;

    using strange.extensions.command.impl;

    public class MapRootSoundsCommand : Command
    {
        [Inject]
        public SoundSystem SoundSystem { get; set; }

        [Inject]
        public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }

        public override void Execute()
        {
            this.PlayButtonClickSoundSignal.AddListener(() => this.SoundSystem.PlaySound("click", 1f, 0f, 0f));
        }
    }
}
