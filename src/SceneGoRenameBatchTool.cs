/*
 * Renames every descendant of target_Tf, or of this transform when it is unset, either removing
 * each occurrence of removeString or adding addString before or after the name. The public methods
 * pick the root and the mode; the recursive SplitName does the depth-first walk, and the root
 * itself is never renamed.
 */
using UnityEngine;


/** 批量改名工具 */
public class SceneGoRenameBatchTool : MonoBehaviour {

    /** 字符串添加方向 是否在名字前面添加/ 默认为在后面添加 */
    public bool isHeadAddString;

    /** 指定需要添加或移除字段的子节点 */
    public Transform target_Tf;
    public string removeString = "";
    public string addString = "";

    /** 往子节点添加字符串 */
    public void AddName()
    {
        SplitName(target_Tf == null ? transform : target_Tf, false);
    }

    void OnDestroy()
    {
        target_Tf = null;
    }

    /** 移除子节点中包含的 字符串 */
    public void SplitName()
    {
        SplitName(target_Tf == null ? transform : target_Tf, true);
    }

    /** 拆分名称 */
    void SplitName(Transform tf,bool isRemove)
    {
        if (tf == null) return;

        // Renaming does not change the child count, so reading it once is enough.
        for (int i = 0, childCount = tf.childCount; i < childCount; i++)
        {
            if (isRemove)
            {
                if (tf.GetChild(i).name.Contains(removeString))
                {
                    tf.GetChild(i).name = tf.GetChild(i).name.Replace(removeString, "");
                }
            }
            else
            {
                if (isHeadAddString)
                {
                    tf.GetChild(i).name = addString + tf.GetChild(i).name;
                }
                else
                {
                    tf.GetChild(i).name = tf.GetChild(i).name + addString;
                }
            }

            // Recursing after renaming the child covers every level below the root.
            SplitName(tf.GetChild(i),isRemove);
        }
    }
}
