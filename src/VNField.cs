/*
 * Declares VNField as an empty public class with no members.
 */
namespace VNDBUtils
{
    public class VNField
    {
    }
}
