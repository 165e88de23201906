// Stand-in for Crownwood.DotNetMagic.Common.VisualStyle: the drawing styles the forms pick.
namespace Crownwood.DotNetMagic.Common
{
	public enum VisualStyle
	{
		IDE2005,
		Office2003,
		Office2007Silver
	}
}
