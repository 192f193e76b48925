/*
 * Fades a unit's renderers, and optionally its UI widgets, in or out over time. LoadMaterials
 * gathers the renderers, plus a SoldierUnit's shadow renderers, into fadeInfo. SetFadeIn or
 * SetFadeOut then switches every material to a transparent shader, saves its original shader name
 * and starts the timer. Update moves alphaValue along each frame, and SetAlpha writes it to each
 * material's _Color and each widget's alpha. A finished fade-in restores the saved shaders and
 * passes true to onCompleteFade, while a finished fade-out keeps the transparent shaders and
 * passes false.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 페이드 효과를 정리
/// 기존 쉐이더를 Transparent (Alpha) 쉐이더로 바꾼 뒤 페이드함
///
/// 사용법
/// 1. onCompleteFade 에 delegate 체인
/// 2. SetFadeIn 혹은 SetFadeOut 호출
/// 3. 호출되면 Update 에서 알파값을 갱신하여 페이드.
/// </summary>
public class UnitFadeController : MonoBehaviour
{
    public delegate void OnCompleteFade(bool bFadeIn);

    /// <summary>
    /// Invoked once when a fade reaches its end value, with true after a fade-in and false after a
    /// fade-out.
    /// </summary>
    public OnCompleteFade onCompleteFade;

    /// <summary>
    /// Duration SetFadeIn uses when it is given -1 or less.
    /// </summary>
    public float SpawnFadeInTime = 1.0f;

    /// <summary>
    /// When false, LoadMaterials must be called before any fade, because both Set methods return
    /// early while fadeInfo is null.
    /// </summary>
    public bool CheckAtAwake = true;
    public bool IncludeChild = true;
    public bool IncludeUIWidget = false;

    private enum FadeType
    {
        FADE_IN = 0,
        FADE_OUT,
        FADE_NONE,
    }

    /// <summary>
    /// Per-renderer record: materialsLen fixes how many material slots the loops visit, and
    /// originShaderName is filled lazily by ChangeTransparentShader.
    /// </summary>
    private struct FadeInfo
    {
        public Renderer smr;
        public string[] originShaderName;
        public int materialsLen;
        public Color[] colors;
    }

    private float fadeTime;
    private float fadeStartTime;
    private FadeType fadeType = FadeType.FADE_NONE;
    private float alphaValue;
    private FadeInfo[] fadeInfo;
    private FadeInfo[] fadeInfoShadow;
    private UIWidget[] fadeUIWidgets;

    private void Awake()
    {
        if (CheckAtAwake)
        {
            LoadMaterials();
        }

    }

    /// <summary>
    /// Takes a snapshot of the current renderers, so renderers or materials added later are ignored
    /// until this runs again. If no renderer is found, fadeInfo is left as it was (null on a first
    /// load), and then SetFadeIn and SetFadeOut do nothing even when UI widgets were found.
    /// </summary>
    public void LoadMaterials()
    {
        List<Renderer> smrArray = new List<Renderer>();
        if (IncludeChild)
        {
            // The true argument also picks up inactive children.
            smrArray.AddRange(gameObject.GetComponentsInChildren<Renderer>(true));
        }
        else
        {
            smrArray.AddRange(gameObject.GetComponents<Renderer>());
        }

        //Unit 에 붙은 Shadow 추가
        SoldierUnit soldierUnit = gameObject.GetComponent<SoldierUnit>();
        if (soldierUnit != null && soldierUnit.UnitResources.ShadowObj != null)
        {
            smrArray.AddRange(soldierUnit.UnitResources.ShadowObj.GetComponentsInChildren<Renderer>());
        }

        if (smrArray.Count != 0)
        {
            fadeInfo = new FadeInfo[smrArray.Count];
            for (int i = 0; i < smrArray.Count; i++)
            {
                fadeInfo[i].smr = smrArray[i];
                fadeInfo[i].materialsLen = smrArray[i].materials.Length;
                fadeInfo[i].colors = new Color[fadeInfo[i].materialsLen];

                for (int j = 0; j < fadeInfo[i].materialsLen; j++)
                {
                    // Only materials that expose _Color get their color recorded; the other slots
                    // keep the default Color value.
                    if (fadeInfo[i].smr.materials[j].HasProperty("_Color"))
                    {
                        fadeInfo[i].colors[j] = fadeInfo[i].smr.materials[j].color;
                    }
                }
            }
        }

        if (IncludeUIWidget)
        {
            fadeUIWidgets = gameObject.GetComponentsInChildren<UIWidget>();
        }
    }

    private void Update()
    {
        // Elapsed time since the fade started; divided by fadeTime it gives the lerp factor, e.g.
        // fadeTime 2 with 0.5 s elapsed gives 0.25.
        float fadeProgressTime = Time.time - fadeStartTime;

        if (fadeType == FadeType.FADE_NONE)
        {
            return;
        }
        else if (fadeType == FadeType.FADE_IN)
        {
            // Mathf.Lerp clamps its factor to 0..1, so alpha reaches exactly 1 once the elapsed
            // time reaches fadeTime, and the completion branch runs.
            alphaValue = Mathf.Lerp(0.0f, 1.0f, fadeProgressTime / fadeTime);
            if (alphaValue >= 1.0f)
            {
                fadeType = FadeType.FADE_NONE;
                alphaValue = 1.0f;

                // Restores the saved shaders with alpha 1 before the callback, so listeners see
                // the unit back on its normal shaders.
                ChangeOriginShader(alphaValue);

                if (onCompleteFade != null)
                {
                    onCompleteFade(true);
                }

            }
        }
        else
        {
            // Example: fadeTime 1 with 0.25 s elapsed gives alpha 0.75.
            alphaValue = Mathf.Lerp(1.0f, 0.0f, fadeProgressTime / fadeTime);
            if (alphaValue <= 0.0f)
            {
                fadeType = FadeType.FADE_NONE;
                alphaValue = 0.0f;

                // 여기선 페이드 끝난다고 원본돌리지 않음.

                if (onCompleteFade != null)
                {
                    onCompleteFade(false);
                }

            }
        }

        // Also runs on the frame the fade finishes, writing the final alpha once more.
        SetAlpha();
    }

    /// <summary>
    /// Replaces _Color with white at the current alpha, so any original tint is not kept while
    /// fading; renderers destroyed since loading are skipped.
    /// </summary>
    private void SetAlpha()
    {
        if (fadeInfo != null)
        {
            for (int iSmr = 0; iSmr < fadeInfo.Length; iSmr++)
            {
                for (int iMaterial = 0; iMaterial < fadeInfo[iSmr].materialsLen; iMaterial++)
                {
                    if (fadeInfo[iSmr].smr != null)
                    {
                        fadeInfo[iSmr].smr.materials[iMaterial].SetColor("_Color", new Color(1f, 1f, 1f, alphaValue));
                    }

                }
            }
        }

        if (fadeUIWidgets != null)
        {
            for (int i = 0; i < fadeUIWidgets.Length; i++)
            {
                fadeUIWidgets[i].alpha = alphaValue;
            }
        }
    }


    //fadetime 1, alphaValue : 1.0 -> 0.0
    public void SetFadeOut(float _fadeTime)
    {
        if (fadeInfo == null)
        {
            return;
        }

        fadeType = FadeType.FADE_OUT;
        fadeTime = _fadeTime;
        fadeStartTime = Time.time;

        ChangeTransparentShader();
    }

    /// <summary>
    /// True from a SetFadeIn or SetFadeOut call until Update reaches the end alpha.
    /// </summary>
    public bool IsFading()
    {
        if (fadeType == FadeType.FADE_NONE)
        {
            return false;
        }

        return true;
    }

    //fadetime 1, alphaValue : 0.0 -> 1.0
    public void SetFadeIn(float _fadeTime)
    {
        if (fadeInfo == null)
        {
            return;
        }

        fadeType = FadeType.FADE_IN;
        fadeTime = _fadeTime;
        fadeStartTime = Time.time;
        // A time of -1 or less selects SpawnFadeInTime, e.g. SetFadeIn(-1) with the default value
        // gives a 1 second fade.
        if (fadeTime <= -1f)
        {
            fadeTime = SpawnFadeInTime;
        }

        ChangeTransparentShader();
    }


    /// <summary>
    /// Switches every material slot of each loaded renderer to a transparent shader and records the
    /// shader it had before.
    /// </summary>
    private void ChangeTransparentShader()
    {
        if (fadeInfo != null)
        {
            for (int i = 0; i < fadeInfo.Length; i++)
            {
                // The backup is kept across fades; if a fade starts while the transparent shader
                // is active, the previously saved original name is kept.
                if (fadeInfo[i].originShaderName == null)
                    fadeInfo[i].originShaderName = new string[fadeInfo[i].materialsLen];

                for (int j = 0; j < fadeInfo[i].materialsLen; j++)
                {
                    if (fadeInfo[i].smr == null)
                        continue;
                    // 쉐이더를 백업해둠
                    string curShaderName = fadeInfo[i].smr.materials[j].shader.name;
                    // On the first fade the name is always recorded; on later fades only names
                    // other than the two transparent shaders overwrite the backup.
                    if (fadeInfo[i].originShaderName[j] == null
                        || (curShaderName != "Transparent/VertexLit" && curShaderName != "Custom/Unit/Transparent (Alpha)"))
                        fadeInfo[i].originShaderName[j] = curShaderName;
                    // A renderer named exactly Shadow gets the vertex-lit transparent shader, and
                    // every other renderer gets the unit transparent shader.
                    if (fadeInfo[i].smr.name == "Shadow")
                        fadeInfo[i].smr.materials[j].shader = Shader.Find("Transparent/VertexLit");
                    else
                        fadeInfo[i].smr.materials[j].shader = Shader.Find("Custom/Unit/Transparent (Alpha)");
                }
            }
        }
    }

    /// <summary>
    /// Puts back the shader names saved by ChangeTransparentShader and sets _Color to white at the
    /// given alpha; Update calls it only when a fade-in completes.
    /// </summary>
    private void ChangeOriginShader(float inAlpha)
    {
        if (fadeInfo != null)
        {
            for (int i = 0; i < fadeInfo.Length; i++)
            {
                for (int j = 0; j < fadeInfo[i].materialsLen; j++)
                {
                    fadeInfo[i].smr.materials[j].SetColor("_Color", new Color(1f, 1f, 1f, inAlpha));
                    fadeInfo[i].smr.materials[j].shader = Shader.Find(fadeInfo[i].originShaderName[j]);
                }
            }
        }

        if (fadeUIWidgets != null)
        {
            for (int i = 0; i < fadeUIWidgets.Length; i++)
            {
                fadeUIWidgets[i].alpha = inAlpha;
            }
        }
    }
}
