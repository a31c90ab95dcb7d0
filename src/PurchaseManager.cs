using InterfaceClass;
using Purchasing;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 高级账户的购买窗口，挂在GameManager上
/// </summary>
public class PurchaseManager : MonoBehaviour
{
    /// <summary>
    /// 高级账户的商品编号
    /// </summary>
    public const string seniorAccountId = "senior_account";

    /// <summary>
    /// 计算需要高级账户时弹出：说明、购买、关闭
    /// </summary>
    public void createCalculatePurchaseWindow()
    {
        GameObject window = GameSceneFactory.createChild(GameObject.Find("Canvas").transform, "PurchaseWindow");
        Text message = GameSceneFactory.createText(window.transform, "Label", "此计算仅对高级账户开放\n购买高级账户后即可使用");
        GameSceneFactory.createButton(window.transform, "BuyBtn", "购买").onClick.AddListener(() => buyBtnClicked(message));
        GameSceneFactory.createButton(window.transform, "CloseBtn", "关闭").onClick.AddListener(() => Destroy(window));
    }

    private void buyBtnClicked(Text message)
    {
        if (AppStore.buy(seniorAccountId))
        {
            SettingParas.isSeniorAccount = true;
            message.text = "购买成功，可以计算了";
        }
        else
        {
            message.text = "购买未成功";
        }
    }
}
