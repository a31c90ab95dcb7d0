/*
 * Estimates temporary office and living-area floor space from headcounts. calculation() derives
 * the resident count, then multiplies it by a fixed per-person rate for each facility. The output
 * methods only format the fields that calculation() filled in.
 */
using System.Collections.Generic;

namespace Algorithm
{
    public class TemporaryFacilities : BasicClass
    {
        // 基本工人数
        public double basicWorkers = 3000;
        // 辅助工人数
        public double helpingWorkers = 300;
        // 管理人员数
        public double managers = 400;
        // 家属数
        public double families = 10;
        // 其他人员数
        public double others = 50;
        // 不在施工现场住宿人数
        public double noLivingPeople = 600;
        // 全部住宿人数
        public double allLivingPeople;
        // 办公室面积
        public double officeArea;
        // 食堂面积
        public double canteenArea;
        // 医务室面积
        public double clinicArea;
        // 浴室面积
        public double bathArea;
        // 理发室面积
        public double barberArea;
        // 小卖部面积
        public double shopArea;
        // 厕所面积
        public double WCArea;
        // 休息室面积
        public double loungeArea;
        // 宿舍面积
        public double dormitoryArea;
        // 总生活区面积
        public double livingArea;

        public TemporaryFacilities() : base()
        { }

        public override void calculation()
        {
            // Defaults give 3000+300+400+50+10−600 = 3160. Nothing clamps the result, so a large
            // noLivingPeople makes it negative, and every area below it negative as well.
            allLivingPeople = basicWorkers + helpingWorkers + managers + others + families - noLivingPeople;

            // Office space depends only on managers, 400×4 = 1600 by default, and is not part of
            // livingArea.
            officeArea = managers * 4;
            canteenArea = allLivingPeople * 0.5;
            clinicArea = allLivingPeople * 0.05;
            bathArea = allLivingPeople * 0.1;
            barberArea = allLivingPeople * 0.01;
            shopArea = allLivingPeople * 0.03;
            WCArea = allLivingPeople * 0.07;
            loungeArea = allLivingPeople * 0.15;
            dormitoryArea = allLivingPeople * 3.5;
            // The per-person rates add up to 4.41, so with the defaults livingArea = 3160×4.41 =
            // 13935.6.
            livingArea = canteenArea + clinicArea + bathArea + barberArea + shopArea + WCArea + loungeArea + dormitoryArea;
        }

        public override List<string> simpleResultOutput()
        {
            List<string> strs = new List<string>();
            strs.Add("办公室面积：" + MathTools.RoundStr(officeArea) + "㎡");
            strs.Add("高峰时间段住宿人数：" + MathTools.RoundStr(allLivingPeople) + "人");
            strs.Add("生活区面积：" + MathTools.RoundStr(livingArea) + "㎡");
            return strs;
        }

        public override List<string> resultOutput()
        {
            List<string> strs = new List<string>();
            // Here managers and allLivingPeople are concatenated unrounded, so only the results
            // after "=" pass through RoundStr.
            strs.Add("办公室面积：" + managers + "×4=" + MathTools.RoundStr(officeArea) + "㎡");
            // The empty string adds a blank line between the office figure and the living-area
            // block.
            strs.Add("");
            strs.Add("高峰时间段住宿人数：" + MathTools.RoundStr(allLivingPeople) + "人");
            strs.Add("宿舍面积：" + allLivingPeople + "×3.5=" + MathTools.RoundStr(dormitoryArea) + "㎡");
            strs.Add("食堂面积：" + allLivingPeople + "×0.5=" + MathTools.RoundStr(canteenArea) + "㎡");
            strs.Add("医务室面积：" + allLivingPeople + "×0.05=" + MathTools.RoundStr(clinicArea) + "㎡");
            strs.Add("浴室面积：" + allLivingPeople + "×0.1=" + MathTools.RoundStr(bathArea) + "㎡");
            strs.Add("理发室面积：" + allLivingPeople + "×0.01=" + MathTools.RoundStr(barberArea) + "㎡");
            strs.Add("小卖部面积：" + allLivingPeople + "×0.03=" + MathTools.RoundStr(shopArea) + "㎡");
            strs.Add("厕所面积：" + allLivingPeople + "×0.07=" + MathTools.RoundStr(WCArea) + "㎡");
            strs.Add("休息室面积：" + allLivingPeople + "×0.15=" + MathTools.RoundStr(loungeArea) + "㎡");
            strs.Add("∴生活区总面积为：" + MathTools.RoundStr(livingArea) + "㎡");
            return strs;
        }
    }
}
