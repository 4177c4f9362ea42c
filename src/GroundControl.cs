/*
 * Ground segment that spawns a Station once at StationPosition, when its x is positive and its tag
 * differs from the last ground tag MontaroManager recorded on becoming visible. In MichiGround
 * mode, Urbanwall starts hidden and is shown once the spawner reports isInToshi and x is positive.
 * On leaving the view, the segment clears the spawner's StationCreated flag if it spawned the
 * station, hides the wall and destroys itself.
 */
using UnityEngine;
/**
 * 需挂载到地面上，可生成预制体
 * 测试通过
 * @param GameObject Station 生成的预制体
 * @param GameObject StationPosition 生成预制体的位置
*/
public class GroundControl : MonoBehaviour {
    public GameObject Station;
    public GameObject StationPosition;
    public bool MichiGround;
    public GameObject Urbanwall;
    private GameObject StationToCreate;
    private SpawnerManager spawnerManager;
    private void Awake()
    {
        spawnerManager = FindObjectOfType<SpawnerManager>();
        if(MichiGround)
        {
            Urbanwall.SetActive(false);
        }
        
    }
    // Update is called once per frame
    void Update () {
        if(MichiGround)
        {
            if(spawnerManager.isInToshi && transform.position.x >0)
            {
                Urbanwall.SetActive(true);
            }
        }
        // LastCreatedGroundTag is set to this segment's own tag in OnBecameVisible. A station can
        // therefore only come from a segment whose tag differs from the last visible segment.
        if (MontaroManager.LastCreatedGroundTag != tag)
        {
            if (gameObject.transform.position.x > 0 && !bHasSetCreateObjectPosition)
            {
                SetCreateObjectPosition();
                bHasSetCreateObjectPosition = true;
            }

        }

    }
    private void OnBecameVisible()
    {
        MontaroManager.GroundCount++;
        MontaroManager.SetReallyGroundCountAdd();
        MontaroManager.LastCreatedGroundTag = this.tag;
    }
    private bool bHasSetCreateObjectPosition;
    private void OnBecameInvisible()
    {
        // StationCreated is cleared only by the segment that set it, through CopyOGamebject.
        if (bHasSetCreateObjectPosition)
        {
            spawnerManager.StationCreated = false;
        }
        bHasSetCreateObjectPosition = false;
        if (MichiGround)
        {
            Urbanwall.SetActive(false);
        }
            Destroy(gameObject);
    }

    private void CopyOGamebject()
    {
        StationToCreate = Instantiate(Station);
        spawnerManager.StationCreated = true;
    }

    private void SetCreateObjectPosition()
    {
        CopyOGamebject();
        // The station is parented to this ground so it moves with it. It is removed when the
        // ground destroys itself in OnBecameInvisible.
        StationToCreate.transform.parent = transform;
        StationToCreate.transform.position = StationPosition.transform.position;
    }
}
