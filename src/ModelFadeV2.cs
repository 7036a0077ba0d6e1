/*
 * Fades an object by swapping each renderer's materials for instanced copies on a dissolve shader
 * and ramping their alpha by one unit per second. FadeIn aims at a target derived from camera
 * distance, while FadeOut aims at 0. When the target is reached, the recorded material arrays are
 * put back and any FadeOut callback fires once. Starting either fade first restores whatever an
 * unfinished earlier fade swapped in.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ModelFadeV2 : MonoBehaviour
{
    public ModelFade.FadeState state = ModelFade.FadeState.No;
    string shaderName = "Custom/likeFog";
    private float distance = 0f;
    /// <summary>
    /// Alpha at which the ramp stops; it is also written once as _DiscardRange on every copy.
    /// </summary>
    private float targetValue;
    ModelFade.FadeCallBack fadeOutEnd;
    private float alpha = 0f;

    public static void FadeIn(GameObject model)
    {
        if (model == null)
        {
            return;
        }
        ModelFadeV2 mf = model.GetComponent<ModelFadeV2>();
        if (mf == null)
        {
            mf = model.AddComponent<ModelFadeV2>();
        }
        mf.FadeIn();
    }
    /// <summary>
    /// A null model still gets its callback, with null, so completion logic runs.
    /// </summary>
    public static void FadeOut(GameObject model, ModelFade.FadeCallBack _FadeOutEnd)
    {
        if (model == null)
        {
            if (_FadeOutEnd != null)
            {
                _FadeOutEnd(null);
            }
            return;
        }
        ModelFadeV2 mf = model.GetComponent<ModelFadeV2>();
        if (mf == null)
        {
            mf = model.AddComponent<ModelFadeV2>();
        }
        mf.FadeOut(_FadeOutEnd);
    }

    void OnDestroy()
    {
        fadeOutEnd = null;
    }

    /// <summary>
    /// recordMatDic holds each renderer's material array from before the swap; recordMatDic1 holds
    /// the instanced copies that Update animates.
    /// </summary>
    Dictionary<Renderer, Material[]> recordMatDic = new Dictionary<Renderer, Material[]>();
    List<Material> recordMatDic1 = new List<Material>();

    private void RestoreRecordedMaterials()
    {
        foreach (KeyValuePair<Renderer, Material[]> pair in recordMatDic)
        {
            if (pair.Key != null)
                pair.Key.materials = pair.Value;
        }
    }

    public void FadeIn()
    {
        RestoreRecordedMaterials();
        recordMatDic.Clear();
        recordMatDic1.Clear();

        // Needs Camera.main; the target drops with camera distance, so distant objects fade in
        // only partly.
        distance = Vector3.Distance(Camera.main.transform.position, transform.position);
        targetValue = GetDiscardRangeValue(distance);
        alpha = 0f;
        RecordMaterial(transform);

        state = ModelFade.FadeState.FadeIn;
    }

    private void FadeInEnd()
    {
        RecordMaterial(transform, false);

        recordMatDic.Clear();
        recordMatDic1.Clear();
    }

    public void FadeOut(ModelFade.FadeCallBack _FadeOutEnd)
    {
        fadeOutEnd = _FadeOutEnd;

        // Putting back arrays from an unfinished fade first keeps the instanced copies from being
        // recorded as originals.
        RestoreRecordedMaterials();
        recordMatDic.Clear();
        recordMatDic1.Clear();

        // Alpha starts fully shown (1) and counts down to 0, then the originals come back.
        targetValue = 0f;
        alpha = 1f;
        RecordMaterial(transform);

        state = ModelFade.FadeState.FadeOut;
    }

    private void FadeOutEnd()
    {
        RecordMaterial(transform, false);

        recordMatDic.Clear();
        recordMatDic1.Clear();
        if (fadeOutEnd != null)
        {
            fadeOutEnd(gameObject);
            fadeOutEnd = null;
        }
    }


    /// <summary>
    /// With isRecord, it stores a copy of the array and replaces each material with an instance
    /// using the dissolve shader, the GRADUAL_CHANGE keyword and the current target and alpha.
    /// Without it, it writes the stored arrays back, which expects every renderer to have been
    /// recorded. Both modes recurse through the children.
    /// </summary>
    private void RecordMaterial(Transform obj, bool isRecord = true)
    {
        Renderer renderer = obj.GetComponent<Renderer>();
        if (renderer != null)
        {
            if (isRecord)
            {
                Material[] mats = renderer.materials;

                if (recordMatDic.ContainsKey(renderer))
                {
                    // The array is cloned because mats is changed in place below, and the stored
                    // array must keep the pre-swap materials.
                    recordMatDic[renderer] = (Material[])mats.Clone();
                }
                else
                {
                    recordMatDic.Add(renderer, (Material[])mats.Clone());
                }

                for (int i = 0; i < mats.Length; i++)
                {
                    if (mats[i] != null)
                    {
                        mats[i] = Instantiate(mats[i]);
                        mats[i].shader = Shader.Find(shaderName);
                        mats[i].EnableKeyword("GRADUAL_CHANGE");
                        mats[i].SetFloat("_DiscardRange", targetValue);
                        Color color = mats[i].color;
                        color.a = alpha;
                        mats[i].SetColor("_Color", color);
                    }
                }

                renderer.materials = mats;
                recordMatDic1.AddRange(mats);
            }
            else
            {
                renderer.materials = recordMatDic[renderer];
            }
        }

        foreach (Transform child in obj)
        {
            if (child != obj)
                RecordMaterial(child, isRecord);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Alpha moves by Time.deltaTime, so a fade between 0 and 1 takes about a second. The final
        // frame is clamped to the target and written before the end handler restores the original
        // materials.
        if (state == ModelFade.FadeState.No)
        {
            return;
        }
        if (state == ModelFade.FadeState.FadeIn)
        {
            alpha += Time.deltaTime;
            // With a target of 0, the first frame already ends the fade in.
            if (alpha >= targetValue)
            {
                alpha = targetValue;
                state = ModelFade.FadeState.No;
            }
            for (int i = 0; i < recordMatDic1.Count; i++)
            {
                Color color = recordMatDic1[i].color;
                color.a = alpha;
                recordMatDic1[i].SetColor("_Color", color);
            }
            if (state == ModelFade.FadeState.No)
            {
                FadeInEnd();
            }
        }
        else if (state == ModelFade.FadeState.FadeOut)
        {

            alpha -= Time.deltaTime;
            if (alpha <= targetValue)
            {
                alpha = targetValue;
                state = ModelFade.FadeState.No;
            }
            for (int i = 0; i < recordMatDic1.Count; i++)
            {
                Color color = recordMatDic1[i].color;
                color.a = alpha;
                recordMatDic1[i].SetColor("_Color", color);
            }
            if (state == ModelFade.FadeState.No)
            {
                FadeOutEnd();
            }
        }

    }

    /// <summary>
    /// Band width in world units for GetDiscardRangeValue; it is 10 when Zenretec3DControl is
    /// absent.
    /// </summary>
    private float DissolveSize {
        get {
            if (Zenretec3DControl.main != null)
            {
                return Zenretec3DControl.main.DissolveSize;
            }
            return 10f;
        }
    }
    /// <summary>
    /// Splits the distance into bands of DissolveSize. Bands 0 to 5 give 1, bands 6 to 15 fall
    /// linearly by 0.1 per band, and from band 16 on the value is 0. With size 10 and distance 72,
    /// band 7 gives 0.9 minus 0.02, which is 0.88.
    /// </summary>
    private float GetDiscardRangeValue(float distance)
    {
        float value = 0f;

        switch (Mathf.FloorToInt(distance / DissolveSize))
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                value = 1f;
                break;
            case 6:
                // The fraction within the band, divided by 10, makes each band run smoothly into
                // the next: band 6 ends at 0.9, where band 7 begins.
                value = 1f - ((distance / DissolveSize - Mathf.FloorToInt(distance / DissolveSize)) / 10f);
                break;
            case 7:
                value = 0.9f - ((distance / DissolveSize - Mathf.FloorToInt(distance / DissolveSize)) / 10f);
                break;
            case 8:
                value = 0.8f - ((distance / DissolveSize - Mathf.FloorToInt(distance / DissolveSize)) / 10f);
                break;
            case 9:
                value = 0.7f - ((distance / DissolveSize - Mathf.FloorToInt(distance / DissolveSize)) / 10f);
                break;
            case 10:
                value = 0.6f - ((distance / DissolveSize - Mathf.FloorToInt(distance / DissolveSize)) / 10f);
                break;
            case 11:
                value = 0.5f - ((distance / DissolveSize - Mathf.FloorToInt(distance / DissolveSize)) / 10f);
                break;
            case 12:
                value = 0.4f - ((distance / DissolveSize - Mathf.FloorToInt(distance / DissolveSize)) / 10f);
                break;
            case 13:
                value = 0.3f - ((distance / DissolveSize - Mathf.FloorToInt(distance / DissolveSize)) / 10f);
                break;
            case 14:
                value = 0.2f - ((distance / DissolveSize - Mathf.FloorToInt(distance / DissolveSize)) / 10f);
                break;
            case 15:
                value = 0.1f - ((distance / DissolveSize - Mathf.FloorToInt(distance / DissolveSize)) / 10f);
                break;
            default:
                value = 0f;
                break;
        }

        return value;
    }
}
