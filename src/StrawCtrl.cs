using UnityEngine;

/// <summary>
/// A prop that drifts in one random direction, sticks to the cube when it touches it, and respawns
/// once it falls far enough.
/// </summary>
public class StrawCtrl : MonoBehaviour
{
    Transform tr;
    Rigidbody rb;
    float power = 5.0f;
    int dir;

    public static StrawCtrl instance = null;
    public bool animFlag = true;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        tr = GetComponent<Transform>();
        rb = GetComponent<Rigidbody>();

        animFlag = true;

        // 0 to 3 picks left, right, forward or back; Random.Range with ints leaves out the upper
        // bound 4.
        dir = Random.Range(0, 4);

        StartCoroutine(CheckPosition());
    }

    void InitTransform()
    {
        tr.parent = null;
        float x = Random.Range(-1f, 1f);
        float z = Random.Range(-1f, 1f);
        tr.position = new Vector3(x, 2, z);
        // Deactivating it stops this coroutine too; BgEffectCtrl turns it back on and OnEnable
        // starts the check again.
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // tr is still unset on the first enable, where Start starts the check.
        if (tr != null)
            StartCoroutine(CheckPosition());
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag.Equals("CUBE"))
        {
            // Pushing stops while it is stuck so it rides along with the cube.
            animFlag = false;
            tr.parent = col.transform;
        }
    }

    void OnCollisionExit(Collision col)
    {
        // Only leaving the cube lets it go; other contacts ending leave it riding along.
        if (!col.transform.tag.Equals("CUBE"))
            return;
        animFlag = true;
        tr.parent = null;
    }

    System.Collections.IEnumerator CheckPosition()
    {
        while(true)
        {
            float y = tr.position.y;
            // Below -0.5 it is let go from the cube so it can fall free; below -4 it is put back
            // above the board.
            if (y < -0.5)
            {
                tr.parent = null;

                if (y < -4)
                {
                    InitTransform();
                }
            }
            yield return null;
        }
    }

    void FixedUpdate()
    {
        if(animFlag)
        {
            if(dir == 0)
            {
                rb.AddForce(Vector3.left * power);
            }
            else if(dir == 1)
            {
                rb.AddForce(Vector3.right * power);
            }
            else if(dir == 2)
            {
                rb.AddForce(Vector3.forward * power);
            }
            else if(dir == 3)
            {
                rb.AddForce(Vector3.back * power);
            }

            tr.Rotate(Vector3.right, 1.5f, Space.Self);
        }
    }
}
