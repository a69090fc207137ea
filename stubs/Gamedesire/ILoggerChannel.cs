// Stand-in for the Gamedesire SGS client SDK: the log channel SocialClientWrapper writes to.
namespace Gamedesire.SGS
{
	public interface ILoggerChannel
	{
		bool Enabled { get; set; }
		void Print(string msg);
	}
}
