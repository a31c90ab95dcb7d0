using Algorithm;

namespace InterfaceClass
{
    /// <summary>
    /// 全局设置参数
    /// </summary>
    public static class SettingParas
    {
        /// <summary>
        /// 是否显示单位
        /// </summary>
        public static bool isShowUnit = true;
        /// <summary>
        /// 当前加载的存档文件名（以"/"开头），空为新建计算
        /// </summary>
        public static string fileName = string.Empty;
        /// <summary>
        /// 切到后台时是否自动保存
        /// </summary>
        public static bool isAutoSave;
        /// <summary>
        /// 是否高级账户（已购买）
        /// </summary>
        public static bool isSeniorAccount;

        /// <summary>
        /// 结果的小数位数，即算法的取整位数
        /// </summary>
        public static int Decimal
        {
            get
            {
                return MathTools.Decimal;
            }
            set
            {
                MathTools.Decimal = value;
            }
        }
    }
}
