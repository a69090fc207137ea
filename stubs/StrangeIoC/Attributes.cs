// Stand-in for StrangeIoC: the attributes [Inject], [Inject(name)], [PostConstruct] and [Implements(type, scope)],
// in the global namespace as the code uses them.
using System;
using strange.extensions.injector.api;

public class InjectAttribute : Attribute
{
	public InjectAttribute() { }
	public InjectAttribute(object name) { this.name = name; }
	public object name { get; set; }
}

public class PostConstructAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class ImplementsAttribute : Attribute
{
	public ImplementsAttribute(Type defaultInterface, InjectionBindingScope scope = InjectionBindingScope.SINGLE_CONTEXT)
	{
		DefaultInterface = defaultInterface;
		Scope = scope;
	}

	public Type DefaultInterface { get; set; }
	public InjectionBindingScope Scope { get; set; }
}
