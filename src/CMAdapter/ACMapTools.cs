/*
 * Declares an empty public class in CMAdapter with no fields or methods.
 */
namespace CMAdapter
{
	public class ACMapTools
	{
	}
}
