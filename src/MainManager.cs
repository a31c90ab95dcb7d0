/*
 * Builds the main screen on Start from the catalogue XML and the saved files. Each catalogue Item
 * becomes a button, and Items with Grade children also get hidden grade buttons that the parent
 * toggles. Each .xml file in persistentDataPath becomes a button, in sorted path order. Every
 * click ends in openCalculator, which writes the chosen node, grade index, controller script name
 * and file name to static fields before loading GameScene. Those statics are what the calculation
 * screen receives.
 */
using InterfaceClass;
using System;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 主界面：列出目录（Resources/Xmls/MainScene）中的各计算与已保存的文件，点击进入计算界面
/// 51、61点击后列出各强度等级，点击等级进入
/// </summary>
public class MainManager : MonoBehaviour
{
    /// <summary>
    /// 上次打开的计算编号，计算界面返回时设置，用于标记
    /// </summary>
    public static string nodeID = string.Empty;

    private Transform content;

    private void Start()
    {
        content = GameObject.Find("Canvas/MainContainer/ScrollRect/Content").transform;
        XmlDocument catalogue = GameSceneFactory.loadXmlInResources("Xmls/MainScene");
        foreach (XmlElement entry in catalogue.SelectNodes("MainScene/Item"))
        {
            createEntry(entry);
        }
        string[] files = Directory.GetFiles(Application.persistentDataPath, "*.xml");
        // Sorting gives the saved files a fixed order by path instead of whatever order the
        // directory listing returns.
        Array.Sort(files);
        foreach (string file in files)
        {
            createSavedEntry(file, catalogue);
        }
    }

    /// <summary>
    /// 目录中的一项，上次打开的一项前加标记
    /// </summary>
    private void createEntry(XmlElement entry)
    {
        string id = entry.GetAttribute("id");
        // Only the entry whose id equals the last opened id gets the arrow.
        string mark = id == nodeID ? "▶ " : string.Empty;
        Button button = GameSceneFactory.createButton(content, id, mark + id + " " + entry.GetAttribute("title"));
        XmlNodeList grades = entry.SelectNodes("Grade");
        if (grades.Count == 0)
        {
            // Entries without grades open with grade index 0 and an empty file name, which marks a
            // new calculation.
            button.onClick.AddListener(() => openCalculator(entry, 0, id, string.Empty));
            return;
        }
        for (int i = 0; i < grades.Count; i++)
        {
            XmlNode grade = grades[i];
            // The copy of i gives each lambda its own index; capturing the for-loop variable would
            // give every button its final value.
            int index = i;
            Button gradeButton = GameSceneFactory.createButton(button.transform, grade.Attributes["name"].Value, grade.Attributes["name"].Value);
            gradeButton.gameObject.SetActive(false);
            gradeButton.onClick.AddListener(() => openCalculator(grade, index, id, string.Empty));
        }
        // Clicking the entry flips each grade button's visibility, so a second click collapses the
        // list again.
        button.onClick.AddListener(() =>
        {
            for (int i = 0; i < button.transform.childCount; i++)
            {
                GameObject gradeButton = button.transform.GetChild(i).gameObject;
                gradeButton.SetActive(!gradeButton.activeSelf);
            }
        });
    }

    /// <summary>
    /// 已保存的文件：名称、类型、缩略图、日期；51、61的收藏按NodeIndex找到等级
    /// </summary>
    private void createSavedEntry(string file, XmlDocument catalogue)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(file);
        XmlElement root = doc.DocumentElement;
        string id = root.GetAttribute("Type");
        // Date holds a Windows file-time tick count, shown as local time in the form yyyy-MM-dd
        // HH:mm.
        string date = DateTime.FromFileTime(long.Parse(root.GetAttribute("Date"))).ToString("yyyy-MM-dd HH:mm");
        string fileName = Path.GetFileName(file);
        Button button = GameSceneFactory.createButton(content, fileName, root.GetAttribute("FileName") + "  " + root.GetAttribute("TypeStr") + "  " + date);
        button.gameObject.AddComponent<Image>().sprite = StaticFunctions.getSpriteInResources(root.GetAttribute("SpriteStr"));

        XmlNode node = null;
        // If several Items share the id, the last match is kept.
        foreach (XmlElement entry in catalogue.SelectNodes("MainScene/Item"))
        {
            if (entry.GetAttribute("id") == id)
            {
                node = entry;
            }
        }
        int nodeIndex = 0;
        // NodeIndex is present for saves made from a grade and selects that Grade under the
        // matched Item, e.g. NodeIndex="2" picks the third Grade.
        if (root.HasAttribute("NodeIndex"))
        {
            nodeIndex = int.Parse(root.GetAttribute("NodeIndex"));
            node = node.SelectNodes("Grade")[nodeIndex];
        }
        // The leading "/" gives the file-name form SettingParas.fileName documents for a loaded
        // save.
        button.onClick.AddListener(() => openCalculator(node, nodeIndex, id, "/" + fileName));
    }

    private void openCalculator(XmlNode node, int nodeIndex, string id, string fileName)
    {
        GameManagerHelper.node = node;
        GameManagerHelper.NodeIndex = nodeIndex;
        // The controller name is "GameManager" plus the catalogue id, e.g. id 51 gives
        // GameManager51.
        GameManagerHelper.ScriptName = "GameManager" + id;
        SettingParas.fileName = fileName;
        SceneManager.LoadScene("GameScene");
    }
}
