/*
 * The first fourteen grades line up with dropdown indices 0 to 13, and UserDefine is 14. C10 is
 * last, with value 15, so no dropdown index casts to it.
 */
namespace Algorithm
{
    /// <summary>
    /// 混凝土强度等级，0~13与界面下拉框一致，14为自定义；C10只用于大体积混凝土裂缝控制
    /// </summary>
    public enum ConcreteType
    {
        C15,
        C20,
        C25,
        C30,
        C35,
        C40,
        C45,
        C50,
        C55,
        C60,
        C65,
        C70,
        C75,
        C80,
        UserDefine,
        C10
    }
}
