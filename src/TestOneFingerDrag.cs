/*
 * Lets the user drag a Rigidbody2D object with the mouse in one of two modes. Force turns the
 * mouse movement between frames into a force. SmoothDamp eases the object toward the cursor's
 * world point and hands its damping velocity to the body on release. OnMouseDown records the start
 * point and turns gravity off; gravity returns to 1.6 on mouse up, or through MouseRelease, which
 * other scripts call. Each frame x is clamped to XMaxLimit, and with isTitleCat set the object
 * destroys itself once it leaves view.
 */
using UnityEngine;

public class TestOneFingerDrag : MonoBehaviour
{
    public float speedDelta=1;
    public float maxSpeed = 5;
    public float decelerate = 1;
    public enum DragMethod
    {
        Force,
        SmoothDamp,
    }

    private bool isMouseDrag;

    public DragMethod method;

    private bool startDrag;
    private Vector3 prePos;
    private Vector3 originalPosition;
    public bool FreezeY=true;
    public bool isTitleCat = false;
    public float XMaxLimit = 99.9999f;
    // Use this for initialization
    void Start()
    {
        originalPosition = this.transform.position;
        prePos = Camera.main.WorldToScreenPoint(transform.position);
        // Linear drag on the body makes released motion slow down; decelerate is read only here.
        GetComponent<Rigidbody2D>().drag = decelerate;
    }

	private Vector3 LastForce;
    // Update is called once per frame
    void Update()
    {
        switch (method)
        {
            case DragMethod.Force:
                if (Input.GetKeyUp(KeyCode.Mouse0))
                {
                    startDrag = false;
                }
                if (startDrag)
                {
                    ForceCalculate();
                }
                TowardTarget();
                break;
            case DragMethod.SmoothDamp:
                if (Input.GetKeyUp(KeyCode.Mouse0) && startDrag)
                {
                    // Hands the SmoothDamp velocity to the body so it keeps moving after release,
                    // then clears v so the next drag starts from rest.
                    GetComponent<Rigidbody2D>().velocity = v;
                    startDrag = false;
                    v = Vector3.zero;
                }
                if (startDrag)
                {
                    prePos = Input.mousePosition;
                    TowardTarget();
                }
                break;
        }

        // Past XMaxLimit the body stops and is put back on the limit; the two-argument Vector3
        // also sets z to 0.
        if (transform.position.x > XMaxLimit)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            transform.position = new Vector3(XMaxLimit, transform.position.y);
        }
    }

    private void OnMouseDown()
    {
        if (GetComponent<Rigidbody2D>() != null)
        {
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        switch (method)
        {
            case DragMethod.Force:
                prePos = Input.mousePosition;
                break;
            case DragMethod.SmoothDamp:
                prePos = Camera.main.WorldToScreenPoint(transform.position);
                if (FreezeY)
                {
                    // With FreezeY, the target height comes from the start position's screen y, so
                    // the object follows the cursor only horizontally.
                    originalPos = Camera.main.WorldToScreenPoint(originalPosition);
                }
                break;
        }
        startDrag = true;
    }

    public void MouseRelease()
    {
        startDrag = false;
        if (GetComponent<Rigidbody2D>() != null)
        {
            GetComponent<Rigidbody2D>().gravityScale = 1.6f;
        }
    }

    private void OnMouseUp()
    {
        // With isTitleCat set, releasing keeps gravity at zero; only MouseRelease brings it back.
        if(!isTitleCat)
        if (GetComponent<Rigidbody2D>() != null)
        {
            GetComponent<Rigidbody2D>().gravityScale = 1.6f;
        }
    }
    private Vector3 originalPos = Vector3.zero;

    void ForceCalculate()
    {
        Vector3 curPos = Input.mousePosition;
        Vector3 deltaPos = curPos - prePos;
        // Dividing and then multiplying by deltaTime cancels out, so the force equals deltaPos
        // times speedDelta. Example: a 20-pixel move with speedDelta 1 adds a force of magnitude
        // 20.
        float speed = deltaPos.magnitude / Time.deltaTime;
        GetComponent<Rigidbody2D>().AddForce(deltaPos.normalized * speed * Time.deltaTime * speedDelta);
        prePos = curPos;
    }

    void TowardTarget()
    {
        // A screen z of 10 places the target 10 units in front of the camera before converting it
        // to world space.
        Vector3 target = FreezeY ? Camera.main.ScreenToWorldPoint(new Vector3(prePos.x, originalPos.y, 10)) : Camera.main.ScreenToWorldPoint(new Vector3(prePos.x, prePos.y, 10));
        // With FreezeY, the object moves only once originalPos.y is nonzero, which in this class
        // is set only by a SmoothDamp press.
        if (originalPos.y != Vector3.zero.y || !FreezeY)
        {
            if (transform.position.x > XMaxLimit)
            {
                GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                transform.position = new Vector3(XMaxLimit-0.01f, transform.position.y);
            }
            // speedDelta acts as the smoothing time here, and maxSpeed caps the approach speed.
            transform.position = Vector3.SmoothDamp(transform.position, target, ref v, speedDelta,maxSpeed);
        }
    }
    /// <summary>
    /// SmoothDamp keeps its velocity state here across frames.
    /// </summary>
    public Vector3 v;

    private void OnBecameInvisible()
    {
        if (isTitleCat)
        {
            Destroy(gameObject);
        }
    }
}
