/*
 * Parameterless signals for requesting rankings and for a scratchcard being shown and scratched.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.WindowManager.Controllers
{
    public class GetRankingsSignal : Signal { }
    public class ScratchcardShownSignal : Signal { }
    public class ScratchcardScratchedSignal : Signal { }
}
