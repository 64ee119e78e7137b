/*
 * Keeps static registries of instantiated UI panels, keyed by the last segment of their Resources
 * path, and loads panel prefabs under GameMain._uiRoot either at once or through a coroutine.
 * dicPanels holds one instance per name, and dicPanelList holds a list of instances per name.
 * dicGateWay marks names whose load has begun through addPanelSyn or the asynchronous addPanel
 * overloads. removePanel and removePanels undo these entries and also remove the PureMVC mediator
 * registered under the panel name plus "Script".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/*
 * UI层级
 */
public class UILayer : MonoBehaviour 
{
    /// <summary>
    /// 面板字典
    /// </summary>
    public static Dictionary<string, GameObject> dicPanels = new Dictionary<string, GameObject>();

    /// <summary>
    /// 面板链表
    /// </summary>
    public static Dictionary<string, List<GameObject>> dicPanelList = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// 面板闸门
    /// </summary>
    public static Dictionary<string, int> dicGateWay = new Dictionary<string, int>();
    /// <summary>
    /// Receives the panel once corAddPanel has instantiated it, parented it and registered it in
    /// dicPanels.
    /// </summary>
    public delegate void CallBack(GameObject go);

    /// <summary>
    /// 加入面板
    /// </summary>
    /// <param name="path"></param>
    public static void addPanelSyn(string path)
    {
        //判断该类名是否存在，若已存在则放弃该次实例化
        string pathName = path.Substring(path.LastIndexOf("/") + 1);

        // The gate is set before anything loads, so a second call for the same name is ignored
        // until removePanel clears that name from dicGateWay.
        if (!dicGateWay.ContainsKey(pathName))
        {
            dicGateWay.Add(pathName, 1);
            GameObject goTemp = Resources.Load(path, typeof(GameObject)) as GameObject;
            GameObject go = GameObject.Instantiate(goTemp); //克隆实例
            go.name = goTemp.name;
            go.transform.parent = GameMain._uiRoot;//设置父节点
            go.transform.localScale = Vector3.one;//设置坐标缩放比例
            // dicPanels is keyed by the prefab's name while the gate is keyed by the path's last
            // segment. removePanel clears both by one name, so the two must match for the gate to
            // reopen.
            if (!dicPanels.ContainsKey(goTemp.name))//添加进字典
            {
             
                dicPanels.Add(goTemp.name, go);
            }
        }
    }

    /// <summary>
    /// 加入面板
    /// </summary>
    /// <param name="path"></param>
    public static void addPanel(string path)
    {
        //判断该类名是否存在，若已存在则放弃该次实例化
        string pathName = path.Substring(path.LastIndexOf("/") + 1);
        
        if (!dicGateWay.ContainsKey(pathName))
        {
            // The gate goes up before the load starts, so repeated calls while the asynchronous
            // load runs create no second helper.
            dicGateWay.Add(pathName, 1);
            // A coroutine needs a live MonoBehaviour, so a temporary GameObject named after the
            // path carries a UILayer whose coroutine does the load.
            new GameObject() { name = path }.AddComponent<UILayer>().addPanelAsy(path);
        }
    }

    /// <summary>
    /// 加入面板
    /// </summary>
    /// <param name="path"></param>
    /// <param name="cb"></param>
    public static void addPanel(string path, CallBack cb)
    {
        //判断该类名是否存在，若已存在则放弃该次实例化
        string pathName = path.Substring(path.LastIndexOf("/") + 1);

        if (!dicGateWay.ContainsKey(pathName))
        {
            dicGateWay.Add(pathName, 1);
            new GameObject() { name = path }.AddComponent<UILayer>().addPanelAsy(path, cb);
        }
    }

    private void addPanelAsy(string path)
    {
        object[] arr = new object[] { path };
        // The object[] reaches the coroutine as its single argument. corAddPanel reads the path
        // from index 0 and an optional callback from index 1.
        StartCoroutine("corAddPanel", arr);
    }

    private void addPanelAsy(string path, CallBack cb)
    {
        object[] arr = new object[] { path, cb };
        StartCoroutine("corAddPanel", arr);
    }

    private IEnumerator corAddPanel(object[] body)
    {
        string path = body[0].ToString();
        //加载面板
        ResourceRequest resource = Resources.LoadAsync(path, typeof(GameObject));
        // Yielding the ResourceRequest resumes this coroutine once the asynchronous load has
        // completed.
        yield return resource;
        GameObject goTemp = resource.asset as GameObject;
        GameObject go = GameObject.Instantiate(goTemp);//实例面板
        go.name = goTemp.name;
        go.transform.parent = GameMain._uiRoot;
        go.transform.localScale = Vector3.one;
        if (!dicPanels.ContainsKey(goTemp.name))//添加进字典
        {
            Debug.Log("dicPanel add name : " + name);
            dicPanels.Add(goTemp.name, go);
        }
        // Only the callback overload puts a second element in the array, so body.Length alone
        // decides whether to call back.
        if (body.Length > 1)
        {
            ((CallBack)body[1])(go);
        }
        // This destroys the temporary helper, not the panel, which stays under GameMain._uiRoot.
        Destroy(gameObject);
    }

    /// <summary>
    /// 根据名称加载面板
    /// </summary>
    /// <param name="path"></param>
    /// <param name="root"></param>
    public static GameObject addPanel(string path, Transform root)
    {
        string pathName = path.Substring(path.LastIndexOf("/") + 1);
        //对相同对象加载会相互覆盖，除了Notice界面，其他界面加载都先放入链表，删除时从链表获取上一个
        if (!dicPanels.ContainsKey(pathName) || pathName.Equals("NoticePanel"))
        {
            dicPanels[pathName] = createGameObject(path, root);
        }
        //此对象一定存在，除非你在游戏开始时关闭全部面板
        return dicPanels[pathName];
    }

    /// <summary>
    /// 根据名称加载面板
    /// </summary>
    /// <param name="path"></param>
    public static GameObject addPanels(string path)
    {
        string pathName = path.Substring(path.LastIndexOf("/") + 1);
        List<GameObject> goList = null;
        // Each call appends a new instance, so the list keeps call order, oldest first.
        if (!dicPanelList.ContainsKey(pathName))
        {
            goList = new List<GameObject>();
            dicPanelList.Add(pathName, goList);
        }
        else
        {
            goList = dicPanelList[pathName];
        }
        GameObject go = createGameObject(path, GameMain._uiRoot);
        goList.Add(go);
        return go;
    }

    /// <summary>
    /// 实例化单个对象
    /// </summary>
    /// <param name="path"></param>
    /// <param name="root"></param>
    /// <returns></returns>
    private static GameObject createGameObject(string path, Transform root)
    {
        GameObject goTemp = Resources.Load(path, typeof(GameObject)) as GameObject;
        GameObject go = GameObject.Instantiate(goTemp);
        go.name = goTemp.name;
        go.transform.parent = root;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// 根据名称移除面板
    /// </summary>
    /// <param name="name"></param>
    public static void removePanel(string name)
    {
        Debug.Log("removePanel start: " + name);
        if (dicPanels.ContainsKey(name))
        {
            if(name.Equals("Weicome"))
            {
                Resources.UnloadAsset(dicPanels[name]);
            }
            // MediatorCreate registers under the panel object's type name, so this expects the
            // panel's script type to be named as the panel followed by Script.
            MainFacade.instance.RemoveMediator(name + "Script");
            Resources.UnloadUnusedAssets();
            // The null check skips Destroy when the panel object is already gone; both entries are
            // removed either way.
            if (dicPanels[name] != null)
            {
                GameObject.Destroy(dicPanels[name]);
            }
            dicPanels.Remove(name);
            // Removing the gate entry lets addPanelSyn or addPanel load this name again.
            dicGateWay.Remove(name);
        }
    }
    /// <summary>
    /// 根据名称移除面板
    /// </summary>
    /// <param name="name"></param>
    public static void removePanels(string name)
    {
        if (dicPanelList.ContainsKey(name))
        {
            // The mediator is removed on every call, even when other instances of this name remain
            // in the list.
            MainFacade.instance.RemoveMediator(name + "Script");
            List<GameObject> goList = dicPanelList[name];
            if (goList.Count != 0)
            {
                // The oldest instance goes first: with A, B and C from three addPanels calls, one
                // call destroys A and activates B.
                GameObject.Destroy(goList[0]);
                goList.RemoveAt(0);
            }
            if (goList.Count == 0)
            {
                // The now-empty list is dropped from dicPanelList.
                dicPanelList.Remove(name);
            }
            else
            {
                goList[0].SetActive(true);
            }
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// 物体中获取字体路径
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static UIFont getFont(string path)
    {
        // Loads the prefab synchronously and returns its UIFont component rather than the
        // GameObject.
        return ((GameObject)Resources.Load(path, typeof(GameObject))).GetComponent<UIFont>();
    }
}
