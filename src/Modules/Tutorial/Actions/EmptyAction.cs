/*
 * A step that does nothing and reports Finished inside Perform.
 */
namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class EmptyAction : ATutorialAction
    {
        public override void Perform()
        {
            Finished(this);
        }
    }
}
