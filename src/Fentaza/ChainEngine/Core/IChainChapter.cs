/*
 * Declares IChainChapter, an interface with no members at all.
 */
namespace Fentaza.ChainEngine.Core
{
	public interface IChainChapter
	{
	}
}
