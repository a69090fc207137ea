/*
 * Replaces the binding of T with one prebuilt V whose properties are injected first; any earlier
 * binding of T is removed, and the returned binding can be configured further.
 */
using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{
    public static class ConfiguratorHelper
    {
        public static IInjectionBinding DecorateAndBind<T, V>(MVCSContext context) where V : T, new()
        {
            V instance = new V();
            context.injectionBinder.injector.Inject(instance);
            context.injectionBinder.Unbind<T>();
            return context.injectionBinder.Bind<T>().To(instance);
        }
    }
}
