/*
 * Feedback categories; SUGGESTIONS is the only one.
 */
namespace Assets.Scripts.Billiards.Modules.FeedbackWindow
{
    public enum FeedbackType
    {
        SUGGESTIONS
    }
}
