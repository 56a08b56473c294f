/*
 * Four CHAP preference levels, ordered from Prohibited through Required.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage
{
	public enum ChapType
	{
		Prohibited,
		Discouraged,
		Preferred,
		Required
	}
}
