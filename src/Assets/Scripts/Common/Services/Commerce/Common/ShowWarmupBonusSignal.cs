/*
 * Parameterless signal asking for the warmup bonus to be shown.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Common.Services.Commerce.Common
{
    public class ShowWarmupBonusSignal : Signal { }
}
