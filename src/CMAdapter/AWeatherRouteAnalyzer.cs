/*
 * Declares an empty public class in CMAdapter with no members.
 */
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices.ComTypes;

using Microsoft.VisualC;

namespace CMAdapter
{
	public class AWeatherRouteAnalyzer
	{
	}
}
