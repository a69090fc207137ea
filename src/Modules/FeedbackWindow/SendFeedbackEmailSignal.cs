/*
 * Signal that carries the FeedbackType used as the feedback mail's subject.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.FeedbackWindow
{
    public class SendFeedbackEmailSignal : Signal<FeedbackType> { }
}
