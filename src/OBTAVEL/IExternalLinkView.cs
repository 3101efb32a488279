/*
 * External link view contract: a static flag and a Show method taking a bool.
 */
namespace OBTAVEL
{
	public interface IExternalLinkView
	{
		bool IsStatic { get; }
		void Show(bool param);
	}
}
