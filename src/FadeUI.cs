/*
 * Implements IFade by rendering a texture through a material into a render texture. The material's
 * _Range property is set to the cutout value, and the result is shown under a Mask.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
[RequireComponent(typeof(Mask))]
public class FadeUI : MonoBehaviour, IFade {

    // とりあえず0-1決め打ち（変更したら_Rangeの型も変える）
    // 0:透明,1:見える

    [SerializeField, Range(0f, 1f)]
    float cutoutRange;

    public float Range
    {
        get { return cutoutRange; }
        // Every set re-renders immediately, which costs one Blit per frame during a fade.
        set { cutoutRange = value; UpdateMaskCutout(cutoutRange); }
    }

    [SerializeField]
    Material mat;
    [SerializeField]
    RenderTexture rt;
    [SerializeField]
    Texture texture;

    void UpdateMaskCutout(float range)
    {
        mat.SetFloat("_Range", range);
        Graphics.Blit(texture, rt, mat);

        // NOTE: Unity 5.3にて、materialをupdateしてもmaskが再描画されない問題がある
        // enabled操作で回避

        var mask = GetComponent<Mask>();
        mask.enabled = false;
        mask.enabled = true;
    }
}
