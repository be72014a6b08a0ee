/*
 * Handles clicks on the room and fills the info panel for the clicked object. While GameManager's
 * light is on, a left click raycasts from the main camera and sends the NavMesh agent toward the
 * hit. By object name it opens cupboard doors or releases the chicken, and it selects and collects
 * any ObjectInfo on the hit. Every frame the selected object's description lines are revealed in
 * one-second steps after textTimer. GameManager checks the count of the collected list to unlock
 * the report.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Collections.Generic;

public class ObjectHandler : MonoBehaviour {
    public GameManager gm;
    public ObjectInfo selectedObject;

    public float revealCounter = 0f;
    /// <summary>
    /// Delay before the first extra line appears; the second and third lines follow 1 and 2 seconds
    /// later.
    /// </summary>
    public float textTimer = 1f;

    /// <summary>
    /// These four lists share indexes, so entry i of each describes the same collected object.
    /// </summary>
    public List<GameObject> collectedObjects = new List<GameObject>();
    public List<string> collectedObjectsName = new List<string>();
    public List<string> collectedObjectsDescription = new List<string>();
    public List<string> collectedObjectsVerb = new List<string>();

    public bool textRevealed = false;
    public bool line1Revealed = false;
    public bool line2Revealed = false;
    public bool line3Revealed = false;

    public Text ObjectName;
    public Text ObjectDescription;
    public Text ObjectLine1;
    public Text ObjectLine2;
    public Text ObjectLine3;
    public Image ObjectImage;
    public Image ObjectTextBG;

    public Transform cupboard_hingeleft;
    public Transform cupboard_hingeright;
    public Transform sidetable_hinge;
    public ChickenController chickControl;

    public GameObject chicken;
    public Transform chickenspawn;

    public bool CupboardLeftDoor_clicked = false;
    public bool CupboardRightDoor_clicked = false;
    public bool SideTableDoor_clicked = false;

    public GameObject CupboardLeftDoor;
    public GameObject CupboardRightDoor;
    public GameObject SideTableDoor;

    public NavMeshAgent agent;

	// Use this for initialization
	void Start () {
        revealCounter = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // Doors turn toward fixed target rotations at 100 degrees per second and stay there once
        // reached. Nothing here clears the flags.
        int speed = 100;
        if (CupboardLeftDoor_clicked) {
            CupboardLeftDoor.transform.rotation = Quaternion.RotateTowards(CupboardLeftDoor.transform.rotation, Quaternion.Euler(-90, 0, 97), speed * Time.deltaTime);
        }
        if (CupboardRightDoor_clicked)
        {
            CupboardRightDoor.transform.rotation = Quaternion.RotateTowards(CupboardRightDoor.transform.rotation, Quaternion.Euler(-90, 0, -142), speed * Time.deltaTime);
        }
        if (SideTableDoor_clicked)
        {
        }

        // The image is hidden whenever no sprite is set, which happens right after a switch to
        // another object clears it.
        if (ObjectImage.sprite == null)
        {
            ObjectImage.enabled = false;
        }
        else {
            ObjectImage.enabled = true;
        }

        

        if (selectedObject == null)
        {
            ObjectTextBG.enabled = false;
        }
        else {
            ObjectTextBG.enabled = true;
        }

        // Every frame until the reveal completes, the name, base text and sprite are rewritten,
        // and the highest stage reached overwrites the description.
        if (selectedObject != null && !textRevealed)
        {
            
            ObjectName.text = selectedObject.obj_name;
            // Each stage keeps three line breaks after the base text, padding unrevealed lines
            // with blanks so the line count stays the same.
            ObjectDescription.text = selectedObject.obj_base + "\n \n \n ";
            ObjectImage.sprite = selectedObject.obj_sprite;
            if (revealCounter > textTimer)
            {
                ObjectDescription.text = selectedObject.obj_base + "\n " + selectedObject.obj_line1 + "\n \n ";
            }
            if (revealCounter > textTimer + 1f)
            {
                ObjectDescription.text = selectedObject.obj_base + "\n " + selectedObject.obj_line1 + "\n " + selectedObject.obj_line2 + "\n ";
            }
            if (revealCounter > textTimer + 2f)
            {
                revealCounter = 0;
                ObjectDescription.text = selectedObject.obj_base + "\n " + selectedObject.obj_line1 + "\n " + selectedObject.obj_line2 + "\n " + selectedObject.obj_line3;
                textRevealed = true;
            }
            revealCounter += Time.deltaTime;

        }


        // Clicks are ignored while the light is off.
        if (Input.GetMouseButtonDown(0) && gm.lightActive)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                Debug.Log(hit.transform);
                // Clicking the floor sends the agent to one fixed point instead of the hit. Any
                // other hit sends it to that object's origin, not to the exact hit point.
                if (hit.transform.gameObject.name == "Floor")
                {
                    agent.destination = new Vector3(9, 0, 3.2f);
                }
                else
                {
                    agent.destination = hit.transform.position;
                }
                if (hit.transform.gameObject.name == "Cupboard_Door")
                {
                    CupboardLeftDoor_clicked = true;
                }
                if (hit.transform.gameObject.name == "Cupboard_Door_001")
                {
                    CupboardRightDoor_clicked = true;
                }
                // Clicking either the door or the table releases the chicken and teleports it to
                // the spawn point. A later click while it still exists moves it back to the spawn,
                // but its timer keeps running.
                if (hit.transform.gameObject.name == "side_table_door" || hit.transform.gameObject.name == "SideTable")
                {
                    SideTableDoor_clicked = true;
                    chickControl.chickenActive = true;
                    chicken.transform.position = chickenspawn.position;
                }
                // newObject is null when the hit has no ObjectInfo. In that case the selection is
                // also cleared, which hides the text background.
                ObjectInfo newObject = hit.transform.gameObject.GetComponent<ObjectInfo>();
		// Clears the panel and restarts the reveal only when switching objects; re-clicking the
		// same one replays the reveal without blanking it.
		if(newObject != selectedObject){
                    revealCounter = 0;
                    ObjectName.text = string.Empty;
                    ObjectDescription.text = string.Empty;
                    ObjectImage.sprite = null;
                    ObjectLine1.text = string.Empty;
                    ObjectLine2.text = string.Empty;
                    ObjectLine3.text = string.Empty;
		}
                selectedObject = hit.transform.gameObject.GetComponent<ObjectInfo>();
                
                textRevealed = false;
                line1Revealed = false;
                line2Revealed = false;
                line3Revealed = false;
                // Collects each GameObject with an ObjectInfo once; the four lists stay index-aligned.
                if (newObject != null && !collectedObjects.Contains(hit.transform.gameObject))
                {
                    collectedObjects.Add(hit.transform.gameObject);
                    collectedObjectsName.Add(newObject.obj_name);
                    collectedObjectsDescription.Add(newObject.obj_base);
                    collectedObjectsVerb.Add(newObject.obj_verb);
                }
                else if (newObject != null)
                {

                    Debug.Log("Already collected this object");
                }

            }
        }
    }
}
