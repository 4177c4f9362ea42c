/*
 * Lets the player drag a physics object with the mouse or one finger, in one of two modes. In
 * Force mode, OnMouseDown starts a drag, and each frame adds a force that follows the pointer's
 * movement until the button is released. The Rigidbody2D drag set from decelerate then slows the
 * body. In SmoothDamp mode, releasing the button after a drag sets the body's velocity to the
 * public vector v and clears it. Title cats destroy themselves when they leave the screen.
 */
using UnityEngine;

public class OneFingerDragUI : MonoBehaviour
{
    public enum DragMethod
    {
        Force,
        SmoothDamp,
    }

    public float speedDelta = 1;
    public float decelerate = 1f;

   

    Vector3 originalPos = Vector3.zero;
    Vector3 LastForce;

    bool isMouseDrag;

    public DragMethod method;
    bool startDrag;
    Vector3 prePos;
    public float maxSpeed = 5f;

    public Camera UICamera;
    public Vector3 v;

    public bool isTitleCat;

    // Use this for initialization
    void Start()
    {
        prePos = Camera.main.WorldToScreenPoint(transform.position);
        // Linear drag slows the body once forces stop; a higher decelerate stops it sooner.
        GetComponent<Rigidbody2D>().drag = decelerate;
    }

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
                    //主動滑動通過邊界時，若有施加力，可施加力於原物體上，由此模擬物理慣性
                    GetComponent<Rigidbody2D>().velocity = v;
                    startDrag = false;
                    v = Vector3.zero;
                }

                if (startDrag)
                {
                    Debug.Log("Mousce Position: " + Input.mousePosition.x + ", " + Input.mousePosition.y);
                    
                    //OneFingerDragUI before Position
                    Debug.Log("Mousce Position1: " + Input.mousePosition.x + ", " + Input.mousePosition.y);
                    
                    prePos = Input.mousePosition;

                    TowardTarget();                    
                }
                break;
        }
    }

    void OnMouseDown()
    {
        switch (method)
        {
            case (DragMethod.Force):
                prePos = Input.mousePosition;
                break;
            case (DragMethod.SmoothDamp):
                // SmoothDamp stores a local position here, but Update replaces prePos with the
                // mouse position on the next dragging frame.
                prePos = transform.localPosition;
                break;
        }
        startDrag = true;
    }

    /// <summary>
    /// Force 拖动
    /// </summary>
    void ForceCalculate()
    {
        Vector3 currPos = Input.mousePosition;
        Vector3 dist = currPos - prePos;
        float speed = dist.magnitude / Time.deltaTime;
        // Speed is multiplied back by deltaTime, so the force equals the pointer movement times
        // speedDelta. A 20-pixel move with speedDelta 1 adds a force of 20, whatever the frame
        // time.
        this.GetComponent<Rigidbody2D>().AddForce(dist.normalized * speed * Time.deltaTime * speedDelta);
        prePos = currPos;
    }

    void TowardTarget()
    {
        Vector3 prePostmp = UICamera.ScreenToWorldPoint(new Vector3(prePos.x, prePos.y, 10));
    }

    /// <summary>
    /// 物体移動到画面外时，若为标题猫则销毁
    /// </summary>
    void OnBecameInvisible()
    {
        if (isTitleCat)
            Destroy(gameObject);
    }
}
