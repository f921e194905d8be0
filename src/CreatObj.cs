using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Object pool of the small games (also called ObjectPool by the ladder): hands out objects by name,
/// made from Resources "folder/name" and named exactly so, and takes them back.
/// </summary>
public class CreatObj {

    private static CreatObj mInstance;
    //回收后闲置的物体
    private Dictionary<string, List<GameObject>> m_dicPool = new Dictionary<string, List<GameObject>>();
    //已取出还未回收的物体
    private List<GameObject> m_lstUntreated = new List<GameObject>();

    public static CreatObj GetInstance() {
        if (mInstance == null) {
            mInstance = new CreatObj();
        }
        return mInstance;
    }

    //取出一个物体
    public GameObject GetObj(string _name, string _folder, Transform _parent) {
        GameObject obj;
        List<GameObject> list;
        if (m_dicPool.TryGetValue(_name, out list) && list.Count > 0) {
            obj = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            obj.SetActive(true);
        } else {
            obj = Object.Instantiate(Resources.Load(_folder + "/" + _name)) as GameObject;
            obj.name = _name;
        }
        obj.transform.SetParent(_parent);
        m_lstUntreated.Add(obj);
        return obj;
    }

    //回收一个物体
    public void RecycleObj(GameObject _obj) {
        _obj.SetActive(false);
        m_lstUntreated.Remove(_obj);
        if (!m_dicPool.ContainsKey(_obj.name)) {
            m_dicPool[_obj.name] = new List<GameObject>();
        }
        m_dicPool[_obj.name].Add(_obj);
    }

    //回收所有还在外面的物体
    public void RecycleUntreatedOjb() {
        foreach (GameObject obj in m_lstUntreated.ToArray()) {
            RecycleObj(obj);
        }
    }

    //清空池 (换场景时物体都已销毁)
    public void ObjPoolClear() {
        m_dicPool.Clear();
        m_lstUntreated.Clear();
    }
}
