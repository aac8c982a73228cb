/*
 * Base class for UI views: on Awake it scans the ViewObject hierarchy, inactive children included,
 * and indexes every Button, Text and Image whose name starts with btn, txt or img. The indexes are
 * dictionaries keyed by that name. Subclasses then address controls by name through these
 * dictionaries, and each collected button's click is routed to the overridable HandButton.
 * ShowPanel and HidePanel switch ViewObject on and off, and OnSendMessage is the delegate through
 * which a view reports ViewEvents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 视图对象
/// </summary>
public class ViewMono : MonoBehaviour
{
    /// <summary>
    /// 视图对象
    /// </summary>
    [SerializeField]
    protected GameObject ViewObject;

    /// <summary>
    /// 发送消息的委托
    /// </summary>
    public ViewDelegate OnSendMessage;
    /// <summary>
    /// 监听的按钮表
    /// </summary>
    protected Dictionary<string, Button> ButtonDict = new Dictionary<string, Button>();
    /// <summary>
    /// 文本控件字典
    /// </summary>
    protected Dictionary<string, Text> TextDict = new Dictionary<string, Text>();
    /// <summary>
    /// 图片控件字典
    /// </summary>
    protected Dictionary<string, Image> ImgDict = new Dictionary<string, Image>();
    /// <summary>
    /// 以"btn"开头?
    /// </summary>
    public const string BTN = "btn";
    /// <summary>
    /// 以“img”开头?
    /// </summary>
    public const string IMG = "img";
    /// <summary>
    /// 以"txt"开头?
    /// </summary>
    public const string TXT = "txt";
    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void Awake()
    {
        // Dictionaries are filled before InitPanel, so an override of InitPanel can already look
        // controls up by name.
        InitButton();
        InitText();
        InitImg();
        InitPanel();
    }
    /// <summary>
    /// 初始化面板
    /// </summary>
    protected virtual void InitPanel()
    {

    }
    /// <summary>
    /// 初始化按钮
    /// </summary>
    protected virtual void InitButton()
    {
        // Passing true includes inactive children, so controls on hidden sub-panels are found too.
        Button[] ButtonArr = ViewObject.transform.GetComponentsInChildren<Button>(true);
        foreach (Button btn in ButtonArr)
        {
            if (btn.name.StartsWith(BTN))
            {
                // A duplicate name is logged, and Dictionary.Add below then throws
                // ArgumentException, which stops the rest of Awake; the text and image scans
                // behave the same way.
                if (ButtonDict.ContainsKey(btn.name))
                {
                    Debug.LogError(" Button has key");
                }
                // The lambda captures each iteration's own btn, so every listener reports the
                // button it was added to.
                btn.onClick.AddListener(() =>
                {
                    HandButton(btn.gameObject);
                });
                ButtonDict.Add(btn.name, btn);
            }
        }
    }
    /// <summary>
    /// 根据名字获取按钮
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    protected virtual Button GetButton(string key)
    {
        // Returns null for an unknown name rather than throwing, unlike direct indexing into
        // ButtonDict.
        if (ButtonDict.ContainsKey(key))
        {
            return ButtonDict[key];
        }
        return null;
    }
    /// <summary>
    /// 初始化文本
    /// </summary>
    protected virtual void InitText()
    {
        Text[] TextArr = ViewObject.transform.GetComponentsInChildren<Text>(true);
        foreach (Text txt in TextArr)
        {
            if (txt.name.StartsWith(TXT))
            {
                if (TextDict.ContainsKey(txt.name))
                {
                    Debug.LogError(" TextDict has key:" + txt.name);
                }
                TextDict.Add(txt.name, txt);
            }
        }
    }
    /// <summary>
    /// 初始化图片显示控件
    /// </summary>
    protected virtual void InitImg()
    {
        Image[] ImageArr = ViewObject.transform.GetComponentsInChildren<Image>(true);
        foreach (Image img in ImageArr)
        {
            if (img.name.StartsWith(IMG))
            {
                if (ImgDict.ContainsKey(img.name))
                {
                    Debug.LogError(" ImgDict has key");
                }
                ImgDict.Add(img.name, img);
            }
        }
    }
    /// <summary>
    /// 按钮消息处理
    /// </summary>
    /// <param name="btn"></param>
    protected virtual bool HandButton(GameObject btn)
    {
        // Returns true when nothing is subscribed to OnSendMessage and false otherwise; the base
        // class does nothing more with the click.
        if (OnSendMessage == null)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置按钮状态
    /// </summary>
    /// <param name="key"></param>
    /// <param name="flag"></param>
    protected virtual void SetButtonInteractable(string key, bool flag)
    {
        // Unknown keys are ignored silently, here and in SetButtonActive and SetImageState.
        if (ButtonDict.ContainsKey(key))
        {
            ButtonDict[key].interactable = flag;
        }
    }
    /// <summary>
    /// 设置按钮的显示状态
    /// </summary>
    /// <param name="key"></param>
    /// <param name="flag"></param>
    protected virtual void SetButtonActive(string key, bool flag)
    {
        if (ButtonDict.ContainsKey(key))
        {
            ButtonDict[key].gameObject.SetActive(flag);
        }
    }
    /// <summary>
    /// 设置图片显示状态
    /// </summary>
    /// <param name="key"></param>
    /// <param name="flag"></param>
    protected virtual void SetImageState(string key, bool flag)
    {
        if (ImgDict.ContainsKey(key))
        {
            ImgDict[key].gameObject.SetActive(flag);
        }
    }
    /// <summary>
    /// 显示面板
    /// </summary>
    public virtual void ShowPanel()
    {
        // The activeSelf checks skip SetActive when the object is already in the wanted state.
        if (!ViewObject.activeSelf)
        {
            ViewObject.SetActive(true);
        }
    }
    /// <summary>
    /// 隐藏面板
    /// </summary>
    public virtual void HidePanel()
    {
        if (ViewObject.activeSelf)
        {
            ViewObject.SetActive(false);
        }
    }


    /// <summary>
    /// The payload defaults to null for events that carry no data.
    /// </summary>
    public delegate void ViewDelegate(ViewEvent ve, object o = null);
}
