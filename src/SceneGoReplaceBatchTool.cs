/*
 * Replaces descendants of target_Tf, or of this transform, whose names match an object in
 * replaceGOLs with a copy of that object. Replace() rebuilds the name list, walks the hierarchy,
 * then destroys the collected originals. Check creates each copy under the original's parent,
 * gives it the original's name and optionally its position, rotation and scale.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;


/** 批量替换工具 节点下的给定名可全部替换成需求的节点 */
public class SceneGoReplaceBatchTool : MonoBehaviour {

    /** 指定名子节点的节点 */
    public Transform target_Tf;

    /** 指定需要替换的节点 */
    public bool isPosition;
    public bool isScale;
    public bool iseulerAngles;
    /** 需要替换的Go */
    public List<GameObject> replaceGOLs = new List<GameObject>();
    /** 需要替换的Go的Name 暂时用一个字符串方式判断相同节点 ps 如果项目使用了这种的就无法判断了*/
    public List<string> replaceGONameLs = new List<string>();
    /** 被替换的GameObject列表 */
    public List<GameObject> destorLs = new List<GameObject>();

    void OnDestroy()
    {
        target_Tf = null;

        if (destorLs != null)
        {
            destorLs.Clear();
        }
        if (replaceGOLs != null)
        {
            replaceGOLs.Clear();
        }
        if (replaceGONameLs != null)
        {
            replaceGONameLs.Clear();
        }
    }

    /** 替换 */
    public void Replace()
    {
        // Clears originals collected by an earlier run.
        destorLs.Clear();

        if (replaceGOLs == null)
        {
            Debug.Log("need replace go is null.");
            return;
        }

        // The list is rebuilt with each distinct name once, skipping null entries.
        replaceGONameLs.Clear();

        for (int i = 0; i < replaceGOLs.Count; i++)
        {
            if (replaceGOLs[i] && !replaceGONameLs.Contains(replaceGOLs[i].name))
            {
                replaceGONameLs.Add(replaceGOLs[i].name);
            }
        }

        if (target_Tf)
        {
            Replace(target_Tf);
        }
        else
        {
            Replace(transform);
        }
        // Destruction waits until the walk ends, since removing a child mid-loop would shift the
        // GetChild indices being iterated.
        DestoryLs();
    }

    /* 销毁 */
    void DestoryLs()
    {
        for (int i = 0; i < destorLs.Count; i++)
        {
            if (destorLs[i] != null)
            {
                DestroyImmediate(destorLs[i]);
            }
        }
    }

    /* 替换*/
    void Replace(Transform tf)
    {
        if (tf == null) return;

        // childCount is read once, so the copies Check adds under this same parent, which come
        // after existing children, are not visited in this loop.
        for (int i = 0, childCount = tf.childCount; i < childCount; i++)
        {
            if (replaceGONameLs.Contains(tf.GetChild(i).name) && Check(tf.GetChild(i)))
            {
                // A matched child is not recursed into; its whole subtree goes when it is
                // destroyed.
                destorLs.Add(tf.GetChild(i).gameObject);
            }
            else
            {
                Replace(tf.GetChild(i));
            }

        }
    }

    bool Check(Transform tf)
    {
        for (int i = 0; i < replaceGOLs.Count; i++)
        {
            // The first object in replaceGOLs with the same name is used.
            if (replaceGOLs[i] && tf.name == replaceGOLs[i].name)
            {
                GameObject go = Instantiate(replaceGOLs[i]);
                go.transform.SetParent(tf.parent);
                if (isPosition)
                {
                    go.transform.localPosition = tf.localPosition;
                }
                else
                {
                    // Without isPosition the copy sits at the parent's origin; rotation is set in
                    // world space, so zero means world-aligned.
                    go.transform.localPosition = Vector3.zero;
                }
                if (iseulerAngles)
                {
                    go.transform.eulerAngles = tf.eulerAngles;
                }
                else
                {
                    go.transform.eulerAngles = Vector3.zero;
                }

                if (isScale)
                {
                    go.transform.localScale = tf.localScale;
                }
                
                // Giving the copy the old name, without the "(Clone)" suffix Instantiate adds,
                // lets a later run match it again.
                go.name = tf.name;
                return true;
            }
        }
        return false;
    }
}
