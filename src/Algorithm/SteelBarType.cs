/*
 * Steel grades 0 to 3 in dropdown order, then UserDefine as 4.
 */
namespace Algorithm
{
    /// <summary>
    /// 钢筋种类，顺序与界面下拉框一致
    /// </summary>
    public enum SteelBarType
    {
        HPB300,
        HRB335,
        HRB400,
        HRB500,
        UserDefine
    }
}
