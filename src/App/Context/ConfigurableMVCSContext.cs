using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace Assets.Scripts.Billiards.App.Context
{
	// A context whose bindings come from configurators, in their order; on launch it runs the start strategy
	public class ConfigurableMVCSContext : MVCSContext
	{
		private Action<ConfigurableMVCSContext> startStrategy;
		private List<AbstractContextConfigurator> configurators;

		public ConfigurableMVCSContext(ContextView view, Action<ConfigurableMVCSContext> startStrategy, List<AbstractContextConfigurator> configurators)
			: base(view, ContextStartupFlags.MANUAL_MAPPING)
		{
			this.startStrategy = startStrategy;
			this.configurators = configurators;
			// views made while starting find this context
			view.context = this;
			Start();
		}

		protected override void mapBindings()
		{
			base.mapBindings();
			foreach (AbstractContextConfigurator configurator in configurators)
			{
				configurator.MapBindings(this);
			}
		}

		public override void Launch()
		{
			startStrategy(this);
		}
	}
}
