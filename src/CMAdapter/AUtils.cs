/*
 * Declares an empty public class in CMAdapter with no members.
 */
using Microsoft.VisualC;
using System.Drawing.Drawing2D;
using System.Runtime.ConstrainedExecution;


namespace CMAdapter
{
	public class AUtils
	{
	}
}
