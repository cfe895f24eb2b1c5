using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI管理器 builds panels from their prefabs under the Canvas and keeps them on a stack.
/// </summary>
public class UIManager
{
    private static UIManager _instance;

    public static UIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UIManager();
            }
            return _instance;
        }
    }

    private Transform canvasTransform;
    private Transform CanvasTransform
    {
        get
        {
            if (canvasTransform == null)
            {
                canvasTransform = GameObject.Find("Canvas").transform;
            }
            return canvasTransform;
        }
    }

    private Dictionary<UIPanelType, string> panelPathDict;     //面板预制体路径
    private Dictionary<UIPanelType, BasePanel> panelDict = new Dictionary<UIPanelType, BasePanel>();   //已实例化的面板
    private Stack<BasePanel> panelStack = new Stack<BasePanel>();

    private UIManager()
    {
        ParseUIPanelTypeJson();
    }

    /// <summary>
    /// 入栈 The top panel is paused and the new one entered on top of it.
    /// </summary>
    public void PushPanel(UIPanelType panelType)
    {
        if (panelStack.Count > 0)
        {
            panelStack.Peek().OnPause();
        }
        BasePanel panel = GetPanel(panelType);
        panel.OnEnter();
        panelStack.Push(panel);
    }

    /// <summary>
    /// 出栈 The top panel exits and the next one resumes.
    /// </summary>
    public void PopPanel()
    {
        if (panelStack.Count <= 0)
        {
            return;
        }
        panelStack.Pop().OnExit();
        if (panelStack.Count <= 0)
        {
            return;
        }
        panelStack.Peek().OnResume();
    }

    /// <summary>
    /// A panel that destroyed itself on exit compares equal to null, so it is built anew.
    /// </summary>
    private BasePanel GetPanel(UIPanelType panelType)
    {
        BasePanel panel = panelDict.TryGet(panelType);
        if (panel == null)
        {
            string path = panelPathDict.TryGet(panelType);
            GameObject instPanel = GameObject.Instantiate(Resources.Load<GameObject>(path), CanvasTransform);
            panel = instPanel.GetComponent<BasePanel>();
            panelDict[panelType] = panel;
        }
        return panel;
    }

    [Serializable]
    class UIPanelTypeJson
    {
        public List<UIPanelInfo> infoList;
    }

    private void ParseUIPanelTypeJson()
    {
        panelPathDict = new Dictionary<UIPanelType, string>();
        TextAsset ta = Resources.Load<TextAsset>("UIPanelType");
        UIPanelTypeJson jsonObject = JsonUtility.FromJson<UIPanelTypeJson>(ta.text);
        foreach (UIPanelInfo info in jsonObject.infoList)
        {
            panelPathDict.Add(info.panelType, info.path);
        }
    }
}
