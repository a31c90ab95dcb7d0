/*
 * Seismic grades One to Four, then None, as values 0 to 4.
 */
namespace Algorithm
{
    /// <summary>
    /// 抗震等级，顺序与界面下拉框一致
    /// </summary>
    public enum EarthquakeType
    {
        One,
        Two,
        Three,
        Four,
        None
    }
}
