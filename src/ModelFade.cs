/*
 * Fades every non-particle renderer under an object with a dissolve shader, stepping a
 * per-material _DiscardRange value each frame. The static entry points attach the component when
 * needed and call FadeIn, FadeOut, Flicker, Invisible or UpdateMaterial. Each of these collects
 * materials into index-aligned lists and sets the state. Update runs the fade until no tracked
 * value can move further. FadeEnd then hands over to a throttled mode that swaps between the
 * original and dissolve shaders by distance to the player. Player transform, fog color, throttle
 * count and shaders are static and shared by all instances.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Cache entry for the fog color fed to dissolve materials; lastUpdateTime is in
/// realtimeSinceStartup seconds and drives the two-second refresh.
/// </summary>
public class SampleSkyColInfo
{
	public Color fogColor;
	public float lastUpdateTime;
}

public class ModelFade : MonoBehaviour
{
	/// <summary>
	/// No is idle or a flicker pause; FadeIn raises values toward 1, FadeOut and Invisible lower
	/// them toward 0, and Update never ends an Invisible fade.
	/// </summary>
	public enum FadeState
	{
		No = 0,
		FadeIn,
		FadeOut,
		Invisible
	}

    public FadeState state = FadeState.No;

    /// <summary>
    /// Shared default: an instance whose speed was never assigned follows later changes to this
    /// field. At 1.2, a full sweep between 0 and 1 takes about 0.83 seconds.
    /// </summary>
    public static float DEFAULT_SPEED = 1.2f;
    private float? speedValue;
    public float speed {
        get { return speedValue ?? DEFAULT_SPEED; }
        set { speedValue = value; }
    } 

    public delegate void FadeCallBack(GameObject model);

    static Transform playerTarget = null;
    static int interval = 0;
    static Shader dissolveShader;
    static Shader mobileDiffuseShader;

    static SampleSkyColInfo sampleSkyColInfo = new SampleSkyColInfo();

    /// <summary>
    /// Completion callback from FadeOut; invoked at most once, then cleared.
    /// </summary>
    private FadeCallBack fadeOutEnd;
    /// <summary>
    /// Zero means a single fade that ends in FadeEnd. A nonzero value, set by Flicker, makes fades
    /// alternate with this many real-time seconds of pause in state No.
    /// </summary>
    private float intervalTime = 0f;
    /// <summary>
    /// Time and direction of the last finished flicker half; after the pause the opposite direction
    /// is chosen.
    /// </summary>
    private float lastFadeOverTime = 0;
	private FadeState lastFade = FadeState.No;

    private static Shader DissolveShader
    {
        get
        {
            if (dissolveShader == null)
            {
                dissolveShader = Shader.Find("Custom/likeFog");
            }
            return dissolveShader;
        }
    }

    private static Shader MobileDiffuseShader
    {
        get
        {
            if (mobileDiffuseShader == null)
            {
                mobileDiffuseShader = Shader.Find("Mobile/Diffuse");
            }
            return mobileDiffuseShader;
        }
    }

    /// <summary>
    /// True once a fade has finished or UpdateMaterial ran; Update then stops animating and only
    /// follows the player range check.
    /// </summary>
    private bool fadeover = false;
    /// <summary>
    /// Stays null until CharacterControl has a local character, and Update does nothing useful
    /// before then.
    /// </summary>
    private static Transform PlayerTarget
    {
        get
        {
            if (playerTarget != null)
            {
                return playerTarget;
            }
            if (CharacterControl.Instance != null && CharacterControl.Instance.me)
            {
                playerTarget = CharacterControl.Instance.me.transform;
            }
            if (playerTarget != null)
            {
                return playerTarget;
            }
            return null;
        }
    }

    /// <summary>
    /// Frames between range checks, fetched from ZenretecCreate by class name into the shared
    /// static. Later reads treat values of zero or less as 1, meaning every frame.
    /// </summary>
    private int INTERVALCOUNT
    {
        get
        {
            if (interval == 0 && ZenretecCreate.main != null)
            {
                interval = ZenretecCreate.main.GetIntervalDicByClassName(GetType().Name);
                return interval;
            }
            return interval <= 0 ? 1 : interval;
        }
    }
    /// <summary>
    /// Re-enabling sends Update back to the animating branch, and the next in-range check will
    /// restore the originals.
    /// </summary>
    void OnEnable()
    {
        fadeover = false;
        lastInrange = false;
    }

	/// <summary>
	/// Refreshes the shared fog color at most every 2 real-time seconds, falling back to gray
	/// without a sky, so many faders reading it per frame cost one sample.
	/// </summary>
	private static SampleSkyColInfo SampleSkyColInfo
	{
		get
		{
			if(Time.realtimeSinceStartup - sampleSkyColInfo.lastUpdateTime > 2f)
			{
                if (TOD_Sky.Instance != null)
                {
                    sampleSkyColInfo.fogColor = TOD_Sky.Instance.SampleSkyColor();
				}
				else
				{
					sampleSkyColInfo.fogColor = Color.gray;
                }
				sampleSkyColInfo.lastUpdateTime = Time.realtimeSinceStartup;
			}
			
			return sampleSkyColInfo;
		}
	}

    /// <summary>
    /// Parallel lists: shaders[i] and originalAlphas[i] hold the pre-fade shader and alpha of
    /// materials[i], which ResetMaterialToOriginal restores by index.
    /// </summary>
    public  List<Material> materials = new List<Material>();
    public List<Shader> shaders = new List<Shader>();
    public List<float> originalAlphas = new List<float>();
    /// <summary>
    /// Maps a material index to its fade value in 0..1. Only indexed materials animate, so
    /// materials lacking _DiscardRange in FadeIn or FadeOut stay untouched.
    /// </summary>
    Dictionary<int, float> materialsValueDic = new Dictionary<int, float>();
    private float fadeinBeginTime = -1f;
    /// <summary>
    /// materials add
    /// </summary>
    private void AddMaterial(Transform obj)
    {
        if (obj.GetComponent<Renderer>() != null && obj.GetComponent<ParticleSystem>() == null)
        {
            Material[] materialArr = obj.GetComponent<Renderer>().materials;
            for (int index = 0; index < materialArr.Length; index++)
            {
                if (materialArr[index] != null && !materials.Contains(materialArr[index]))
                {
                    shaders.Add(materialArr[index].shader);
                    materials.Add(materialArr[index]);
                    if (materialArr[index].HasProperty("_Color"))
                        originalAlphas.Add(materialArr[index].color.a);
                    else
                        originalAlphas.Add(1f);
                }
            }
        }
        foreach (Transform child in obj)
        {
            if (child != obj)
                AddMaterial(child);
        }
    }

    private void OnDestroy()
    {
        fadeOutEnd = null;

        Clear();
    }

    private void Clear()
    {
        materials.Clear();
        shaders.Clear();
        originalAlphas.Clear();
        materialsValueDic.Clear();
    }
    
    /// <summary>
    /// Starts at 10, so the first throttled check after a fade runs at once unless INTERVALCOUNT
    /// exceeds 11.
    /// </summary>
    private int frameCount = 10;
    /// <summary>
    /// After a finished fade, it only reacts to range changes every INTERVALCOUNT frames. Otherwise
    /// it advances the state by Time.deltaTime times speed per frame, for example 0.024 at speed
    /// 1.2 and 50 fps.
    /// </summary>
    void Update()
    {
        if (fadeover)
        {
            frameCount++;
            if (frameCount < INTERVALCOUNT)
            {
                return;
            }
            frameCount = 0;
            // Inside the range, the original shaders are restored once on the transition, and
            // nothing else is done.
            if (CheckInRange())
            {
                if (lastInrange == false)
                    ResetMaterialToOriginal();
                return;//圈内直接return
            }

            // lastInrange keeps the swap back to dissolve from being repeated on every check.
            if (lastInrange == true)//从另外两个状态切换到fade状态
                UseDissolveMaterial();

            if (PlayerTarget == null)
            {
                return;
            }
            // Out of range, tracked materials get _IsInit cleared and a fresh fog color on each
            // throttled check.
            for (int i = 0; i < materials.Count; i++)
            {
                if (materialsValueDic.ContainsKey(i))
                {
                    materials[i].SetFloat("_IsInit", 0f);
                    materials[i].SetColor("_FogColor", SampleSkyColInfo.fogColor);
                }
            }
        }
        else
        {
			bool fadeOver = true;
			float speed_deltaTime = Time.deltaTime * speed;
			float speed_oldValue = 0f;
            if (PlayerTarget == null)
            {
                return;
            }
            switch (state)
            {
                case FadeState.No:
                    // Only flicker mode leaves No. After intervalTime seconds it reapplies the
                    // dissolve shader and reverses the last direction, continuing from the values
                    // left in materialsValueDic.
                    if (intervalTime != 0 && Time.realtimeSinceStartup - lastFadeOverTime >= intervalTime)
                    {
                        for (int i = 0; i < materials.Count; i++)
                        {
                            bool needSetMobileDiffuse = materials[i].shader != MobileDiffuseShader;
                            materials[i].shader = DissolveShader;
                            if (needSetMobileDiffuse)
                            {
                               materials[i].renderQueue = 3000; 
                            }
                        }
                        state = lastFade == FadeState.FadeIn ? FadeState.FadeOut : FadeState.FadeIn;
                        Debug.LogError("name:" + transform.name + "----state:" + state);
                    }
                    break;
                case FadeState.FadeIn:
                    if(fadeinBeginTime == -1){
                        fadeinBeginTime = Time.realtimeSinceStartup;
                    }
					for (int index = 0; index < materials.Count; index++)
					{
						if (materialsValueDic.ContainsKey(index))
						{
							float value = materialsValueDic[index];
							materials[index].SetColor("_FogColor", SampleSkyColInfo.fogColor);
							// A step that would reach 1 is not taken, so the value stays just
							// below 1 and counts as done. An empty dictionary ends the fade on the
							// first frame.
							if (value + speed_deltaTime < 1f)
							{
								fadeOver = false;
								speed_oldValue = value;
								value += speed_deltaTime;
								materialsValueDic[index] = value;

                                // Only whole tenths reach the shader, so _DiscardRange moves in
                                // 0.1 steps: going from 0.28 to 0.304 sets 0.3, while going from
                                // 0.304 to 0.328 sets nothing.
                                if(Math.Abs(Mathf.FloorToInt(value * 10f) / 10f - Mathf.FloorToInt(speed_oldValue * 10f) / 10f) > 0.001f)
                                {
                                    materials[index].SetFloat("_DiscardRange", Mathf.FloorToInt(value * 10f) / 10f);
                                }
							}
						}
					}
					if (fadeOver)
					{
                        // A single fade hands over to the throttled range mode; a flicker pauses
                        // in No and remembers this direction.
                        if(intervalTime == 0)
                        {
						    FadeEnd();
                        }
                        else
                        {
                            lastFadeOverTime = Time.realtimeSinceStartup;
                            state = FadeState.No;
                            lastFade = FadeState.FadeIn;
                        }
					}
                    break;
                case FadeState.FadeOut:
                    fadeOver = true;
                    speed_deltaTime = Time.deltaTime * speed;
					speed_oldValue = 0f;
                    for (int index = 0; index < materials.Count; index++)
					{
						if (materialsValueDic.ContainsKey(index))
						{
							float value = materialsValueDic[index];
							materials[index].SetColor("_FogColor", SampleSkyColInfo.fogColor);
							if (value - speed_deltaTime > 0f)
							{
								fadeOver = false;
								speed_oldValue = value;
								value -= speed_deltaTime;
								materialsValueDic[index] = value;

                                if(Math.Abs(Mathf.FloorToInt(value * 10f) / 10f - Mathf.FloorToInt(speed_oldValue * 10f) / 10f) > 0.001f)
                                {
                                    materials[index].SetFloat("_DiscardRange", Mathf.FloorToInt(value * 10f) / 10f);
                                }
							}
						}
					}
					if (fadeOver)
					{
                        // The callback runs after FadeEnd may have restored the original shaders.
                        if(intervalTime == 0)
                        {
						    FadeEnd();
                            if (fadeOutEnd != null)
                            {
                                fadeOutEnd(gameObject);
                                fadeOutEnd = null;
                            }
                        }
                        else
                        {
                            lastFadeOverTime = Time.realtimeSinceStartup;
                            state = FadeState.No;
                            lastFade = FadeState.FadeOut;
                        }
					}
                    break;
                case FadeState.Invisible:
                    // Lowers the values already tracked but never sets fadeOver, so Update stays
                    // in this state until another call changes it.
                    for (int index = 0; index < materials.Count; index++)
					{
						if (materialsValueDic.ContainsKey(index))
						{
							float value = materialsValueDic[index];
							materials[index].SetColor("_FogColor", SampleSkyColInfo.fogColor);
							if (value - speed_deltaTime > 0f)
							{
								speed_oldValue = value;
								value -= speed_deltaTime;
								materialsValueDic[index] = value;
                                if(Math.Abs(Mathf.FloorToInt(value * 10f) / 10f - Mathf.FloorToInt(speed_oldValue * 10f) / 10f) > 0.001f)
                                {
                                    materials[index].SetFloat("_DiscardRange", Mathf.FloorToInt(value * 10f) / 10f);
                                }
							}
						}
					}
                    break;
            }
        }
    }
    /// <summary>
    /// Range radius in chunks; with a chunk size of 16, the player must be within 48 units.
    /// </summary>
    public static float INRANGESIZE = 3f;

    /// <summary>
    /// The listed objects always count as in range and keep their original materials. Others are in
    /// range within INRANGESIZE chunks of the player, and never when no player exists.
    /// </summary>
    bool CheckInRange()
    {
        if (transform.name == "Building/Building2_125933" || transform.name == "Building/Building1_125932" || transform.name.Contains("Trees/Pine"))
        {
            return true;
        }
        return PlayerTarget != null && Vector3.Distance(transform.position, PlayerTarget.position) <= (ModelFade.INRANGESIZE * Chunk.chunkSize);
    }

    /// <summary>
    /// Restoring here when in range avoids waiting up to INTERVALCOUNT frames for the throttled
    /// check.
    /// </summary>
    void FadeEnd()
    {
        fadeover = true;
        if (CheckInRange())
        {
            ResetMaterialToOriginal(true);
        }
    }
    
    /// <summary>
    /// Restores the shader and alpha by index from the parallel lists. It also sets state to No and
    /// lastInrange to true, which the throttled check reads so it does not repeat the restore.
    /// </summary>
    public void ResetMaterialToOriginal(bool fadeEnd = false)
    {
        state = FadeState.No;
        for (int index = 0; index < materials.Count; index++)
        {
            materials[index].shader = shaders[index];
            if (materials[index].HasProperty("_Color"))
            {
                Color color = materials[index].color;
                color.a = originalAlphas[index];
                materials[index].SetColor("_Color", color);
            }
        }

        lastInrange = true;
    }

    /// <summary>
    /// Whether the original materials are applied; the throttled check swaps shaders only when
    /// CheckInRange disagrees with it.
    /// </summary>
    private bool lastInrange;

    /// <summary>
    /// Materials whose shader was Mobile/Diffuse keep their render queue; others move to 3000,
    /// Unity's transparent queue.
    /// </summary>
    void UseDissolveMaterial()
    {
        for (int index = 0; index < materials.Count; index++)
        {
            bool needSetRenderQueue = materials[index].shader != MobileDiffuseShader;
            materials[index].shader = DissolveShader;
            if (needSetRenderQueue)
            {
                materials[index].renderQueue = 3000; 
            }
        }
        lastInrange = false;
    }
    
    /// <summary>
    /// Starts a one-shot fade from fully shown. Each material with _DiscardRange is set to 1 in
    /// both shader and dictionary, and _ColorAlphaMax takes its recorded alpha. Zeroing
    /// intervalTime cancels any flicker.
    /// </summary>
    public void FadeOut(FadeCallBack _FadeOutEnd)
    {
        fadeOutEnd = _FadeOutEnd;
        intervalTime = 0f;
        fadeover = false;
        lastInrange = false;

		AddMaterial(transform);

        for (int index = 0; index < materials.Count; index++)
        {
            bool needSetRenderQueue = materials[index].shader != MobileDiffuseShader;
            materials[index].shader = DissolveShader;
            if (needSetRenderQueue)
            {
                materials[index].renderQueue = 3000; 
            }
            if (materials[index].HasProperty("_DiscardRange"))
            {
				materials[index].SetFloat("_DiscardRange", 1f);
                materials[index].SetFloat("_IsInit", 1f);
                materials[index].SetColor("_FogColor", SampleSkyColInfo.fogColor);

				if (materialsValueDic.ContainsKey(index))
				{
					materialsValueDic[index] = 1f;
				}
				else
				{
					materialsValueDic.Add(index, 1f);
				}
                if (materials[index].HasProperty("_ColorAlphaMax"))
                {
                    materials[index].SetFloat("_ColorAlphaMax", originalAlphas[index]);
                }
            }
        }

        state = FadeState.FadeOut;
    }

    /// <summary>
    /// Same setup as FadeOut but starting from 0, so the object dissolves into view; it takes no
    /// callback.
    /// </summary>
    public void FadeIn()
    {
        intervalTime = 0f;
        fadeover = false;
        lastInrange = false;

		AddMaterial(transform);

        for (int index = 0; index < materials.Count; index++)
        {
            bool needSetRenderQueue = materials[index].shader != MobileDiffuseShader;
            materials[index].shader = DissolveShader;
            if (needSetRenderQueue)
            {
                materials[index].renderQueue = 3000; 
            }
            if (materials[index].HasProperty("_DiscardRange"))
            {
				materials[index].SetFloat("_DiscardRange", 0f);
                materials[index].SetFloat("_IsInit", 1f);
                materials[index].SetColor("_FogColor", SampleSkyColInfo.fogColor);

				if (materialsValueDic.ContainsKey(index))
				{
					materialsValueDic[index] = 0f;
				}
				else
				{
					materialsValueDic.Add(index, 0f);
				}
                if (materials[index].HasProperty("_ColorAlphaMax"))
                {
                    materials[index].SetFloat("_ColorAlphaMax", originalAlphas[index]);
                }
            }
        }

        state = FadeState.FadeIn;
    }

    /// <summary>
    /// speed = 1/fadeTime makes each half last about fadeTime seconds; for example, 2 gives 0.5 per
    /// second. intervalTime is assigned after FadeOut because FadeOut zeroes it.
    /// </summary>
    public void Flicker(float fadeTime, float intervalTime)
    {
        speed = 1/fadeTime;
        FadeOut(null);
        this.intervalTime = intervalTime;
    }

    /// <summary>
    /// Puts the object straight into throttled mode without animating. In range, it restores the
    /// originals; otherwise every material gets the dissolve shader, value 0 and queue 3000,
    /// whatever its previous shader was.
    /// </summary>
    public void UpdateMaterial()
    {
        fadeover = true;
        state = FadeState.FadeIn;

        AddMaterial(transform);
        bool inRange = CheckInRange();
        if (inRange)
        {
            ResetMaterialToOriginal();
        }
        else
        {
            for (int index = 0; index < materials.Count; index++)
            {
                if (materialsValueDic.ContainsKey(index))
                {
                    materialsValueDic[index] = 0f;
                }
                else
                {
                    materialsValueDic.Add(index, 0f);
                }
                materials[index].shader = DissolveShader;
                materials[index].SetColor("_FogColor", SampleSkyColInfo.fogColor);
                materials[index].renderQueue = 3000;
            }

            lastInrange = false;
        }
    }

    /// <summary>
    /// Unlike FadeIn and FadeOut, it neither resets intervalTime nor reinitialises the dictionary,
    /// so Update lowers whatever values earlier calls left tracked.
    /// </summary>
    public void Invisible()
    {
        fadeover = false;
        lastInrange = false;

		AddMaterial(transform);

        for (int index = 0; index < materials.Count; index++)
        {
            bool needSetRenderQueue = materials[index].shader != MobileDiffuseShader;
            materials[index].shader = DissolveShader;
            if (needSetRenderQueue)
            {
                materials[index].renderQueue = 3000; 
            }
            if (materials[index].HasProperty("_DiscardRange"))
            {
				materials[index].SetFloat("_DiscardRange", 0f);
                materials[index].SetFloat("_IsInit", 1f);
                materials[index].SetColor("_FogColor", SampleSkyColInfo.fogColor);

                if (materials[index].HasProperty("_ColorAlphaMax"))
                {
                    materials[index].SetFloat("_ColorAlphaMax", originalAlphas[index]);
                }
            }
        }

        state = FadeState.Invisible;
    }

    /// <summary>
    /// Does nothing for a null model, a missing ZenretecCreate, a module other than Zenretec3D, or
    /// CHROME_BOOK; otherwise it adds ModelFade if needed.
    /// </summary>
    public static void FadeIn(GameObject model)
    {
        if (model == null || ZenretecCreate.main == null || ZenretecCreate.main.CurrentModule != ZenretecCreate.Module.Zenretec3D || ZenretecKeyBoard.CHROME_BOOK)
        {
            return;
        }
        ModelFade mf = model.GetComponent<ModelFade>();
        if (mf == null)
        {
            mf = model.AddComponent<ModelFade>();
        }
		mf.FadeIn();
    }

    /// <summary>
    /// Under the same skip conditions, the callback still runs at once, possibly with a null model,
    /// so callers waiting for completion still continue.
    /// </summary>
    public static void FadeOut(GameObject model, FadeCallBack _FadeOutEnd)
    {
        if (model == null || ZenretecCreate.main == null || ZenretecCreate.main.CurrentModule != ZenretecCreate.Module.Zenretec3D || ZenretecKeyBoard.CHROME_BOOK)
        {
            if (_FadeOutEnd != null)
            {
                _FadeOutEnd(model);
            }
            return;
        }
        ModelFade mf = model.GetComponent<ModelFade>();
        if (mf == null)
        {
            mf = model.AddComponent<ModelFade>();
        }
		mf.FadeOut(_FadeOutEnd);
    }

    public static void Flicker(GameObject model, float fadeTime, float intervalTime)
    {
        if (model == null || ZenretecCreate.main == null || ZenretecCreate.main.CurrentModule != ZenretecCreate.Module.Zenretec3D || ZenretecKeyBoard.CHROME_BOOK)
        {
            return;
        }
        ModelFade mf = model.GetComponent<ModelFade>();
        if (mf == null)
        {
            mf = model.AddComponent<ModelFade>();
        }
        mf.Flicker(fadeTime, intervalTime);
    }

    /// <summary>
    /// Checks only for null, so it also works outside the 3D module.
    /// </summary>
    public static void Invisible(GameObject model)
    {
        if (model == null)
        {
            return;
        }
        ModelFade mf = model.GetComponent<ModelFade>();
        if (mf == null)
        {
            mf = model.AddComponent<ModelFade>();
        }
        mf.Invisible();
    }
    public static void UpdateMaterail(GameObject model)
    {
        if (model == null || ZenretecCreate.main == null || ZenretecCreate.main.CurrentModule != ZenretecCreate.Module.Zenretec3D || ZenretecKeyBoard.CHROME_BOOK)
        {
            return;
        }
        ModelFade mf = model.GetComponent<ModelFade>();
        if (mf == null)
        {
            mf = model.AddComponent<ModelFade>();
        }
        mf.UpdateMaterial();
    }
}
