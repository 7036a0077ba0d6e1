using UnityEngine;
/// <summary>
/// lod组件作用 只有lod组件在播放眨眼的时候是可以不受LOD影响持续播放。灵感：这个组件适用于所有动画来实现
/// </summary>
public class ZenretecLod : MonoBehaviour
{
    /// <summary>
    /// 眨眼睛父级
    /// </summary>
    public Transform eyeParent;
    public SkinnedMeshRenderer bodyRender;
	
    /// <summary>
    /// Clears the references on destroy so they are not kept after the component is gone.
    /// </summary>
    void OnDestroy()
    {
        eyeParent = null;
        bodyRender = null;
    }
}
