/*
 * Shakes the object's transform in a short burst. Shake or Shake2 captures the current pose and
 * sets a starting intensity. Update then jitters position and rotation around that pose each
 * frame, lowering intensity by shake_decay until it reaches zero or below. Clearing flag pauses
 * the jitter.
 */
using UnityEngine;

public class ShakeObj : MonoBehaviour
{
    private Vector3 originPosition;
    private Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;
    
    public bool flag;

    public static ShakeObj instance = null;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        flag = true;
    }

    public void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = .03f;
        shake_decay = 0.003f;
    }

    public void Shake2()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = .0015f;
        shake_decay = 0.003f;
    }

    void Update() {
        if (shake_intensity > 0 && flag) {
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            // With Shake, 0.03 drops by 0.003 a frame, so the shake lasts about 10 frames.
            // Shake2's 0.0015 runs for one frame only.
            shake_intensity -= shake_decay;
        }
    }
}
