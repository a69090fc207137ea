using strange.extensions.context.impl;

namespace Assets.Scripts.Billiards.App.Context
{
	// One part of a ConfigurableMVCSContext's bindings
	public abstract class AbstractContextConfigurator
	{
		/// <summary>
		/// Adds this part's bindings to the context. Parts may share a signal, which
		/// AddComandBinding allows.
		/// </summary>
		public abstract void MapBindings(MVCSContext context);

		// Adds the command to the signal's binding, binding the signal first if no part did
		protected void AddComandBinding<TSignal, TCommand>(MVCSContext context)
		{
			(context.commandBinder.GetBinding<TSignal>() ?? context.commandBinder.Bind<TSignal>()).To<TCommand>();
		}
	}
}
