/*
 * Lets the player drag a block with the mouse and hands it back to the LP physics objects on
 * release. On release the block snaps to boxColl's position. Then, 0.2 seconds later,
 * createStopper rebuilds the stopper's fixture and reinitialises its body with the scene's
 * LPManager. Touching the UnDrugArea trigger ends the drag, tells the game manager and blocks new
 * drags for 0.6 seconds.
 */
using UnityEngine;

public class DragManager : MonoBehaviour
{
    private LPManager lpman;
    public GameObject stopperPrefab;
    public GameObject boxColl;
    public GameObject stopper;
    private GameObject gameManager;

    private bool isMoving;
    private Vector3 screenPoint;
    private Vector3 offset;
    private bool canMove = true;
    void Start()
    {
        this.lpman = FindObjectOfType<LPManager>();
        this.gameManager = GameObject.Find("StageBase/GameManager");
    }

    
    private void OnMouseDown()
    {
        if (this.canMove)
        {
            this.isMoving = true;
            LPFixtureBox lpFixtureBox = this.stopper.GetComponent<LPFixtureBox>();
            // The fixture is removed so the block has no physics body while dragging;
            // createStopper adds it back on release. A press within 0.2 s of a release finds it
            // already gone.
            if (lpFixtureBox != null)
            {
                lpFixtureBox.Delete();
            }
            // Keeps the block's screen depth and its offset from the cursor, so the block holds
            // its grip point instead of jumping its centre to the pointer.
            this.screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            Vector3 position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z);
            this.offset = this.transform.position - Camera.main.ScreenToWorldPoint(position);
        }
    }

    private void OnMouseDrag()
    {
        if (this.isMoving && this.canMove)
        {
            Vector3 position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z);
            this.transform.position = Camera.main.ScreenToWorldPoint(position) + this.offset;
        }
    }

    private void OnMouseUp()
    {
       this.StopDrugging();
    }
    private void StopDrugging()
    {
        this.isMoving = false;
        this.gameObject.transform.position = this.boxColl.transform.position;
        Invoke("createStopper", 0.2f);
    }

    private void createStopper()
    {
        // A drag that began again within the 0.2-second delay skips the rebuild and leaves it to
        // the next release.
        if (this.isMoving)
        {
            return;
        }
        // The null check stops repeated StopDrugging calls, such as those from OnTriggerStay2D,
        // from adding a second fixture.
        if (this.stopper.GetComponent<LPFixtureBox>() == null)
        {
            LPFixtureBox lpFixtureBox = this.stopper.AddComponent<LPFixtureBox>();
            lpFixtureBox.Size = new Vector2(0.18f, 0.18f);
            LPBody lpBody = this.stopper.GetComponent<LPBody>();
            lpBody.Initialise(this.lpman);
        }
    }
    private void createStopper2()
    {
        GameObject stopper = Instantiate(this.stopperPrefab);
        stopper.transform.position = this.gameObject.transform.position;
        LPBody lpbody = stopper.GetComponent<LPBody>();

        lpbody.Initialise(this.lpman);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.name == "UnDrugArea" && this.canMove)
        {
            this.gameManager.GetComponent<GameManagerScript>().InUnDrugArea();
            this.canMove = false;
            this.StopDrugging();
            Invoke("ResetCanMove",0.6f);
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Runs on every physics step while the overlap lasts, so each step snaps the block back
        // and schedules another createStopper.
        if (other.gameObject.name == "UnDrugArea")
        {
            this.StopDrugging();         
        }
    }
    private void EnterUnDrugArea(GameObject other)
    {

    }
    private void ResetCanMove()
    {
        this.canMove = true;
    }
}
