/*
 * Hooks the components of a runtime-instantiated GameObject into a StrangeIoC injection binder and
 * removes them again on destroy. AutoBind finds the binder of the nearest ancestor ContextView
 * whose context is an MVCSContext, or else of the first context. It then binds each IBindable
 * component to its instance and, if enabled, the GameObject under its name, optionally
 * cross-context. OnDestroy undoes these bindings through the same stored binder.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers {
	/// <summary>
	/// Class for binding dynamically instantiated container 
	/// to the arround context and upon destroy unbinding them 
	/// </summary>
	public class DynamicBinder : MonoBehaviour {

		[SerializeField]
		private bool SerializeScripts = true;

		[SerializeField]
		private bool SerializeParentGameObject = false;

		[SerializeField]
		private bool CrossContext = false;

		/// <summary>
		/// Set only by AutoBind, so OnDestroy unbinds nothing if AutoBind never ran.
		/// </summary>
		private IInjectionBinder injector;

		/// <summary>
		/// Every script implementing IBindable is bound to the injector
		/// </summary>
		public void AutoBind() {
			injector = getInjector();

			if (injector != null) {
				if (SerializeScripts) {

					// Keyed by concrete runtime type rather than IBindable, matching the Unbind
					// calls in OnDestroy.
					foreach (IBindable script in gameObject.GetComponents<IBindable>()) {

						if (CrossContext) {
							injector
								.Bind(script.GetType())
								.ToValue(script)
								.CrossContext();
						}
						else {
							injector
								.Bind(script.GetType())
								.ToValue(script);
						}
					}
				}

				// Named by the GameObject name, which OnDestroy uses to find and unbind it.
				if (SerializeParentGameObject) {
					if (CrossContext) {
						injector
							.Bind<GameObject>()
							.ToValue(gameObject)
							.ToName(gameObject.name)
							.CrossContext();
					}
					else {
						injector
							.Bind<GameObject>()
							.ToValue(gameObject)
							.ToName(gameObject.name);
					}
				}
			}
			else {
				Debug.LogError("Injector is null in " + this.gameObject.name);
			}
		}


		public void OnDestroy() {
			if (injector != null) {
				foreach (IBindable script in gameObject.GetComponents<IBindable>()) {
					injector
						.Unbind(script.GetType());
				}

				if (SerializeParentGameObject) {
					injector
						.Unbind<GameObject>(this.gameObject.name);
				}
			}
		}

		/// <summary>
		/// Get the injection binder of the parent context
		/// </summary>
		private IInjectionBinder getInjector() {
			Transform parentTransform = this.transform;

			// The walk starts at the parent, so a ContextView on this object itself is never
			// checked.
			while (parentTransform.parent != null) {
				parentTransform = parentTransform.parent;
				if (parentTransform.GetComponent<ContextView>() != null) {
					ContextView context = parentTransform.GetComponent<ContextView>();
					if (context.context != null &&
						context.context is MVCSContext) {
						MVCSContext thisContext = context.context as MVCSContext;
						return thisContext.injectionBinder;
					}
				}
			}

			// Reached only when no ancestor holds an MVCSContext.
			return (Context.firstContext as MVCSContext).injectionBinder;
		}
	}
}
