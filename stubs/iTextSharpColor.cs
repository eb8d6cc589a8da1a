// Stand-in for iTextSharp.text.Color of iTextSharp 4.1.6, which the served port
// (iTextSharp.LGPLv2.Core) names BaseColor: the one constructor the form calls, handed on to BaseColor.
namespace iTextSharp.text
{
	public class Color : BaseColor
	{
		public Color(int red, int green, int blue) : base(red, green, blue)
		{
		}
	}
}
