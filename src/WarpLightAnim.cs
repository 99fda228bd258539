using System.Collections;
using UnityEngine;

/// <summary>
/// Flashes the point light of a warp pad when the ball warps through its pair. GameMgr adds it to
/// the light before parenting the light to the pad, so the pair is read from the parent's tag
/// (WARP_POS{n}_1 or WARP_POS{n}_2) at the time of the warp.
/// </summary>
public class WarpLightAnim : MonoBehaviour
{
    private Light lt;
    private Coroutine cor;

    void Awake()
    {
        lt = GetComponent<Light>();
    }

    void OnEnable()
    {
        BallCtrl.OnWarp += Flash;
    }

    void OnDisable()
    {
        BallCtrl.OnWarp -= Flash;
    }

    void Flash(int id)
    {
        Transform pad = transform.parent;
        if (pad == null || pad.tag.Length < 9 || !pad.tag.StartsWith("WARP_POS") || pad.tag[8] - '0' != id)
        {
            return;
        }

        if (cor != null)
        {
            StopCoroutine(cor);
        }
        cor = StartCoroutine(LerpIntensity());
    }

    /// <summary>
    /// The flash falls back to the pad's resting intensity of 1 at 4 per second.
    /// </summary>
    IEnumerator LerpIntensity()
    {
        lt.intensity = 4f;
        while (lt.intensity > 1f)
        {
            lt.intensity -= Time.deltaTime * 4f;
            yield return null;
        }
        lt.intensity = 1f;
    }
}
