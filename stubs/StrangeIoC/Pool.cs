// Stand-in for StrangeIoC: the pool extension. The code only imports its namespace and calls nothing of it.
namespace strange.extensions.pool.api
{
	public interface IPool { }
}
