/*
 * Wraps a group of numbers so they enter a calculation as one term. Because of params, a caller
 * passing an existing array has that same array stored, not a copy.
 */
namespace Algorithm
{
    /// <summary>
    /// 一组数，作为一项参与计算
    /// </summary>
    public class MultiNumber
    {
        public double[] nums;

        public MultiNumber(params double[] nums)
        {
            this.nums = nums;
        }
    }
}
