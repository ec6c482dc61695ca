/*
 * Callback with no arguments and no result, signalling a change of contents.
 */
namespace UnityHTTP
{
	public delegate void ContentsChangedDelegate();
}
